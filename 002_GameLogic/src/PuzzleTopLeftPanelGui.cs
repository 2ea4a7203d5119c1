/*
 * Manages the top-left panel holding the info button. Find wraps the scene object named
 * "PuzzleTopLeftPanelGui". Show replays the button's appear animation, and SetListener binds the
 * button click to the listener's OnInfoButtonClick with the click sound.
 */
using UnityEngine;
using UnityEngine.Events;

namespace GameLogic
{
    public class PuzzleTopLeftPanelGui : AnimGameObjectGui
    {
        private readonly IListener Listener;

        private readonly TooltipAnimButtonGui InfoButton;

        private PuzzleTopLeftPanelGui(IStateMachineShowTooltipPanel stateMachine, GameObject gameObject)
            : base(gameObject)
        {
            InfoButton = new TooltipAnimButtonGui(DataBaseLib.LocalizedTextType.InfoText, stateMachine, GetChild("InfoButton"));
        }

        public static PuzzleTopLeftPanelGui Find(IStateMachineShowTooltipPanel stateMachine)
        {
            GameObject gameObject = RenderHelper.Find("PuzzleTopLeftPanelGui");
            return new PuzzleTopLeftPanelGui(stateMachine, gameObject);
        }

        public void OnUpdate(float elapse)
        {
            InfoButton.OnUpdate(elapse);
        }

        public override void Show()
        {
            // The base show runs before the button animation starts.
            base.Show();
            InfoButton.ShowAnimation();
        }

        public void SetListener(IListener listener)
        {
            // Until this is called, clicking the info button does nothing.
            InfoButton.SetClickAction(listener.OnInfoButtonClick, DataBaseLib.SoundType.ButtonClick);
        }

        public interface IListener
        {
            void OnInfoButtonClick();
        }
    }
}
