/*
 * Wraps the scene object for one puzzle tile. The constructor creates it from a prefab, parents it
 * under the puzzle object, names it by coordinate and gives it the level's background material.
 * The Current properties store the values last written to the transform, so others, such as the
 * tile selection, can read them.
 */
using UnityEngine;
using Utils;

namespace GameLogic
{
    public class PuzzleTileRender : IPuzzleTileRender
    {
        /// <summary>
        /// Value1 is the row and Value2 the column, so the tile at row 1, column 2 is named
        /// "Tile_1_2".
        /// </summary>
        public Index2<RightCoord> RightCoord;

        public PuzzleTileRender(GameObject puzzleGameObject, Index2<RightCoord> rightCoord, Index1<LevelSet> levelIndex, string prefab)
        {
            RightCoord = rightCoord;
            // The prefab must carry a Renderer and, for SetMaterialScale and SetColliderEnabled, a
            // MeshRenderer and a MeshCollider.
            GameObject = RenderHelper.CreateGameObject(prefab);
            GameObject.transform.parent = puzzleGameObject.transform;
            GameObject.name = string.Format("Tile_{0}_{1}", RightCoord.Value1, RightCoord.Value2);
            GameObject.GetComponent<Renderer>().material = RenderHelper.LoadMaterial(PuzzleHelper.GetPuzzleBackgroundMaterialName(levelIndex));
            // Sets the starting scale through the setter, so CurrentScale matches the transform
            // from the start.
            SetCurrentScale(RenderHelper.FloatToScale(1));
        }

        public PuzzleTileRender(GameObject puzzleGameObject, Index2<RightCoord> rightCoord, Index1<LevelSet> levelIndex)
            : this(puzzleGameObject, rightCoord, levelIndex, "Puzzle/PuzzleTilePref")
        { }

        public GameObject GameObject { get; private set; }

        public Vector3 CurrentPosition { get; private set; }
        public Quaternion CurrentRotation { get; private set; }
        public Vector3 CurrentScale { get; private set; }

        public void SetCurrentScale(Vector3 scale)
        {
            CurrentScale = scale;
            GameObject.transform.localScale = scale;
        }

        public void SetCurrentPosition(Vector3 position)
        {
            CurrentPosition = position;
            GameObject.transform.localPosition = position;
        }

        public void SetMaterialScale(Vector2 scale, Vector2 offset)
        {
            // In Unity, reading Renderer.material gives this renderer its own material instance,
            // so the scale and offset affect only this tile.
            Material material = GameObject.GetComponent<MeshRenderer>().material;
            material.SetTextureScale("_MainTex", scale);
            material.SetTextureOffset("_MainTex", offset);
        }

        public void SetColliderEnabled(bool enabled)
        {
            MeshCollider collider = GameObject.GetComponent<MeshCollider>();
            collider.enabled = enabled;
        }

        public void SetMaterial(Material material)
        {
            // Replacing the material discards any scale and offset that SetMaterialScale set
            // earlier.
            GameObject.GetComponent<Renderer>().material = material;
        }
    }
}
