/*
 * Creates the clue text from a prefab under the grid when constructed. Each frame, OnUpdate
 * multiplies its fade by the eye controller's visibility and the completed dim. Refresh copies the
 * group's Completed flag, so the dim follows the model only after Refresh is called.
 */
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// One group's clue, its length, by the frame of its line; groups later in the line stand
    /// nearer the grid. It is dimmed once the group is completed.
    /// </summary>
    public class GroupProgressRender
    {
        private const float ClueStep = 0.05f;
        private const float CompletedAlpha = 0.4f;

        public readonly GroupProgress GroupProgress;
        private readonly MosaicEyeController MosaicEyeController;
        private readonly GameObject GridGameObject;
        private readonly Text Text;
        private readonly Color Color;
        private readonly MoveableBool Visible = new MoveableBool(false);
        private bool Completed;

        public GroupProgressRender(MosaicEyeController mosaicEyeController, GroupProgress groupProgress, GameObject gridGameObject, Color color)
        {
            MosaicEyeController = mosaicEyeController;
            GroupProgress = groupProgress;
            GridGameObject = gridGameObject;
            Color = color;
            Visible.SetSpeed(3);

            var gameObject = RenderHelper.CreateGameObject("Gameplay/GroupProgressPref");
            gameObject.transform.SetParent(gridGameObject.transform);
            // The clue is placed once from TruePosition, which is readonly, so it never moves
            // afterwards.
            gameObject.transform.localPosition = GetClueLocalPosition();
            Text = gameObject.GetComponent<Text>();
            Text.text = groupProgress.Count.ToString();
        }

        public void OnUpdate(float elapse)
        {
            Visible.OnUpdate(elapse);
            // For example, fully shown, eye at 0.5 and completed gives 1 × 0.5 × 0.4 = 0.2 alpha.
            float alpha = Visible.ValueFloat * MosaicEyeController.Visible * (Completed ? CompletedAlpha : 1);
            Text.color = new Color(Color.r, Color.g, Color.b, alpha);
        }

        public void Refresh()
        {
            Completed = GroupProgress.Completed;
        }

        public void SetVisible(bool visible)
        {
            Visible.Set(visible);
        }

        /// <summary>
        /// The wave that runs from the clue when the group is completed; the caller destroys it.
        /// </summary>
        public IFxObject CreateWaveExplosion()
        {
            var fxObject = new SimpleFxObject("Gameplay/WaveExplosionPref");
            fxObject.Transform.SetParent(GridGameObject.transform);
            fxObject.Transform.localPosition = GetClueLocalPosition();
            return fxObject;
        }

        private Vector3 GetClueLocalPosition()
        {
            // A group starting at 4 gives 4 × 0.05 − 0.5 = −0.3, so its clue sits at −1.3. A group
            // starting at 0 sits further out, at −1.5.
            float shift = GroupProgress.TruePosition * ClueStep - 0.5f;
            // A row's clue moves along the column axis to the left of the row, and a column's
            // along the row axis above the column. Depth -0.1 keeps the clue just in front.
            return GroupProgress.LineType == LineType.Row
                ? GridHelper.ToVector3Local(GroupProgress.LineIndex, -1 + shift, -0.1f)
                : GridHelper.ToVector3Local(-1 + shift, GroupProgress.LineIndex, -0.1f);
        }
    }
}
