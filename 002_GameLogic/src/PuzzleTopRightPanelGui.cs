/*
 * Wraps the scene object named PuzzleTopRightPanelGui and its CloseButton child as an animated
 * panel. Find is the only way to build it, and it throws if either object is missing. Callers
 * forward frame time through OnUpdate, and SetListener routes a close click to the listener
 * together with the button-click sound.
 */
using DataBaseLib;
using UnityEngine.Events;

namespace GameLogic
{
    public class PuzzleTopRightPanelGui : AnimGameObjectGui
    {
        public interface IListener
        {
            void OnCloseButtonClick();
        }

        private readonly IListener Listener;
        private readonly TooltipAnimButtonGui CloseButton;

        private PuzzleTopRightPanelGui(IStateMachineShowTooltipPanel stateMachine, UnityEngine.GameObject gameObject)
            : base(gameObject)
        {
            CloseButton = new TooltipAnimButtonGui(LocalizedTextType.Close, stateMachine, GetChild("CloseButton"));
        }

        public static PuzzleTopRightPanelGui Find(IStateMachineShowTooltipPanel stateMachine)
        {
            var go = RenderHelper.Find("PuzzleTopRightPanelGui");
            return new PuzzleTopRightPanelGui(stateMachine, go);
        }

        public void OnUpdate(float elapse)
        {
            CloseButton.OnUpdate(elapse);
        }

        /// <summary>
        /// Base showing runs first, then the close button plays its own show animation.
        /// </summary>
        public override void Show()
        {
            base.Show();
            CloseButton.ShowAnimation();
        }

        public void SetListener(IListener listener)
        {
            CloseButton.SetClickAction(listener.OnCloseButtonClick, SoundType.ButtonClick);
        }
    }
}
