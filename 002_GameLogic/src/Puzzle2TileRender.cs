/*
 * Draws one memory tile as a prefab instance under the puzzle object and animates it. Open and
 * Close ease a rotation value to 180 or 0 degrees over one second, and they set the Opened flag at
 * once. Hide sets visibility to false. OnUpdate advances both animated values each frame and
 * applies them to the transform and the material color.
 */
using UnityEngine;
using Utils;

namespace GameLogic
{
    public class Puzzle2TileRender : IPuzzleTileRender
    {
        public readonly Index2<RightCoord> RightCoord;

		private readonly Index1<PuzzleImageSetInfo1> ImageIndex1;

		private readonly MoveableFloat Rotation = new MoveableFloat(0);
        private readonly MoveableBool Visible = new MoveableBool(true);

        private readonly Material Material;

        private bool Opened;

        public Puzzle2TileRender(Index1<PuzzleImageSetInfo1> imageIndex1, GameObject puzzleGameObject, Index2<RightCoord> rightCoord)
        {
            ImageIndex1 = imageIndex1;
            RightCoord = rightCoord;
            CurrentPosition = PuzzleHelper.GetPositionLocal(rightCoord, PuzzleHelper.LayerTile);

            GameObject = RenderHelper.CreateGameObject("Puzzle/PuzzleTileMemoryPref");
            GameObject.transform.SetParent(puzzleGameObject.transform);
            GameObject.transform.localScale = RenderHelper.FloatToScale(1);
            CurrentScale = RenderHelper.FloatToScale(1);

            // The name records the cell, for example TileCollider_2_3 for coordinate (2, 3).
            GameObject.name = string.Format("TileCollider_{0}_{1}", rightCoord.Value1, rightCoord.Value2);

            GameObject.transform.localPosition = CurrentPosition;
            GameObject.GetComponent<MeshRenderer>().material = RenderHelper.LoadMaterial(PathHelper.GetMaterialName(imageIndex1));
            // Renderer.material returns this renderer's own material instance, so the color set in
            // OnUpdate changes only this tile.
            Material = GameObject.GetComponent<MeshRenderer>().material;
        }

        public GameObject GameObject { get; private set; }

        public Vector3 CurrentPosition { get; private set; }

        public Quaternion CurrentRotation { get; private set; }

        public Vector3 CurrentScale { get; private set; }

        public void Open()
        {
            Rotation.MoveToWithConstTime(180f, 1f, Helper.Slow, false);
            Opened = true;
        }

        public void Close()
        {
            Rotation.MoveToWithConstTime(0, 1f, Helper.Slow, false);
            Opened = false;
        }

        public void Hide()
        {
            Visible.Set(false);
        }

        public void OnUpdate(float elapse)
        {
            Rotation.OnUpdate(elapse);
            Visible.OnUpdate(elapse);

            // The extra 180 degrees turns a closed tile (rotation 0) by 180 around Y, while an
            // open tile (rotation 180) ends at 360, its unrotated pose.
            CurrentRotation = Quaternion.Euler(0, 0 + 180 + Rotation.Current, 0);
            GameObject.transform.localRotation = CurrentRotation;
            Material.SetColor("_Color", RenderHelper.WhiteColor(Visible.ValueFloat));
        }

        public bool CanbeSelected()
        {
            return !Opened;
        }
    }
}
