/*
 * Draws a tinted highlight that fades in and out over the selected tile. MoveableBool moves the
 * visibility smoothly between off and on, and its value becomes the alpha of the tint. Each update
 * moves the highlight to the selected tile's recorded position and rotation, slightly in front of
 * it.
 */
using UnityEngine;
using Utils;

namespace GameLogic
{
    public class PuzzleTileSelection
    {
        public readonly GameObject GameObject;
        private readonly Material Material;

        /// <summary>
        /// Hide keeps this reference, so the highlight stays on the last tile while it fades out.
        /// </summary>
        public IPuzzleTileRender SelectedPuzzle;
        private readonly MoveableBool Visible = new MoveableBool(false);

        /// <summary>
        /// Callers can switch the tint to RedColor or GreedColor; it is read on each update.
        /// </summary>
        public Color Color = GreedColor;
        public static Color GreedColor = new Color(0, 0.2f, 0);
        public static Color RedColor = new Color(0.2f, 0, 0);

        public PuzzleTileSelection(GameObject puzzleGameObject)
        {
            GameObject = RenderHelper.CreateGameObject("Puzzle/PuzzleTileSelectionPref");
            GameObject.transform.parent = puzzleGameObject.transform;
            GameObject.transform.localScale = RenderHelper.FloatToScale(1.0f);
            GameObject.name = "PuzzleTileSelection";
            Material = GameObject.GetComponent<MeshRenderer>().material;
            Visible.SetSpeed(6, 2);
        }

        public void Show(IPuzzleTileRender selectedPuzzle, float z)
        {
            SelectedPuzzle = selectedPuzzle;
            Visible.Set(true);
        }

        public void Hide()
        {
            Visible.Set(false);
        }

        public void OnUpdate(float elpse)
        {
            Visible.OnUpdate(elpse);
            Material.SetColor("_TintColor", new Color(Color.r, Color.g, Color.b, Visible.ValueFloat));
            if (SelectedPuzzle != null)
            {
                // The -0.1 z puts the highlight just in front of the tile in local space.
                GameObject.transform.localPosition = SelectedPuzzle.CurrentPosition + new Vector3(0, 0, -0.1f);
                GameObject.transform.localRotation = SelectedPuzzle.CurrentRotation;
            }
        }
    }
}
