using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// Declaration: the puzzle work fills this panel in.
    /// </summary>
    public class PuzzleCompletedPanelGui : GameObjectGui
    {
        public interface IListener
        {
            void OnPuzzleCompletedClick();
        }

        private PuzzleCompletedPanelGui(GameObject gameObject) : base(gameObject)
        {
        }

        public static PuzzleCompletedPanelGui Find(StateMachineData stateMachineData)
        {
            return new PuzzleCompletedPanelGui(RenderHelper.Find("PuzzleCompletedPanelGui"));
        }

        public void SetListener(IListener listener)
        {
        }

        public void OnUpdate(float elapse)
        {
        }

        public void Show()
        {
        }

        public void Hide()
        {
        }
    }
}
