/*
 * Find builds the panel around the scene object of that name. The panel fades in and out through a
 * MoveableBool advanced in OnUpdate. Its canvas alpha follows the fade value, and the object stays
 * active while that value is above zero.
 */
using DataBaseLib;
using UnityEngine;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// Shown over a finished puzzle; a click on its scene button "Button" goes on to the reward.
    /// It starts hidden.
    /// </summary>
    public class PuzzleCompletedPanelGui : GameObjectGui
    {
        public interface IListener
        {
            void OnPuzzleCompletedClick();
        }

        private readonly SceneButtonGui Button;
        private readonly MoveableBool Visible = new MoveableBool(false);

        private PuzzleCompletedPanelGui(StateMachineData stateMachineData, GameObject gameObject) : base(gameObject)
        {
            Button = new SceneButtonGui(stateMachineData.FocusManager, GetChild("Button"));
            Visible.SetSpeed(RenderHelper.WindowShowSpeed);
            // Starting inactive matches Visible starting false, so the first OnUpdate keeps it
            // hidden.
            SetActive(false);
        }

        public static PuzzleCompletedPanelGui Find(StateMachineData stateMachineData)
        {
            return new PuzzleCompletedPanelGui(stateMachineData, RenderHelper.Find("PuzzleCompletedPanelGui"));
        }

        public void SetListener(IListener listener)
        {
            Button.SetClickAction(listener.OnPuzzleCompletedClick, SoundType.ButtonClick);
        }

        /// <summary>
        /// The click counts only while the panel is shown.
        /// </summary>
        public void OnUpdate(float elapse)
        {
            Visible.OnUpdate(elapse);
            SetCanvasGroupAlpha(Visible.ValueFloat);
            // Deactivating only at zero lets a fade-out play to its end before the object turns
            // off.
            SetActive(Visible.NoZero());

            Button.OnUpdate(elapse);
            if (Visible.ValueBool && Button.GetOver() && Input.GetMouseButtonDown(0))
            {
                Button.FireClick();
            }
        }

        public void Show()
        {
            Visible.Set(true);
        }

        public void Hide()
        {
            Visible.Set(false);
        }
    }
}
