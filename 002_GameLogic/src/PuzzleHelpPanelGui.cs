/*
 * Drives the help window that shows a puzzle's description. Find wraps the scene object named
 * "PuzzleHelpPanelGui", and the panel starts inactive. Show sets the text and makes it visible,
 * and Hide makes it invisible. The OK button does nothing until SetListener binds it to the
 * listener's handler.
 */
using UnityEngine;
using UnityEngine.Events;

namespace GameLogic
{
    public class PuzzleHelpPanelGui : WindowPanelGui
    {
        private readonly IListener Listener;

        private readonly TooltipAnimButtonGui OkButton;
        private readonly TextGui Description;

        private PuzzleHelpPanelGui(IStateMachineShowTooltipPanel stateMachine, GameObject gameObject)
            : base(gameObject)
        {
            OkButton = new TooltipAnimButtonGui(DataBaseLib.LocalizedTextType.OkText, stateMachine, GetChild("OkButton"));
            Description = new TextGui(GetChild("Description"));

            // Starts inactive, so the panel is not visible until the first Show.
            SetActive(false);
        }

        public void Show(string text)
        {
            Description.SetText(text);
            SetVisible(true);
        }

        public void Hide()
        {
            SetVisible(false);
        }

        public static PuzzleHelpPanelGui Find(IStateMachineShowTooltipPanel stateMachine)
        {
            GameObject gameObject = RenderHelper.Find("PuzzleHelpPanelGui");
            return new PuzzleHelpPanelGui(stateMachine, gameObject);
        }

        public override void OnUpdate(float elapse)
        {
            // The base window update runs first, then the OK button is ticked.
            base.OnUpdate(elapse);
            OkButton.OnUpdate(elapse);
        }

        public void SetListener(IListener listener)
        {
            // Binds the click to the listener's handler with the standard click sound; calling
            // this again rebinds the click action.
            OkButton.SetClickAction(listener.OnPuzzleHelpOkButtonClick, DataBaseLib.SoundType.ButtonClick);
        }

        public interface IListener
        {
            void OnPuzzleHelpOkButtonClick();
        }
    }
}
