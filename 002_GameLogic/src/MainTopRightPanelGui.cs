/*
 * Wraps the scene panel that holds the main menu's close button. Find locates it by name,
 * SetListener sends its click (with the button sound) to the listener, OnUpdate ticks the button,
 * and Show plays the button's show animation after the base show.
 */
using DataBaseLib;
using UnityEngine;
using UnityEngine.Events;

namespace GameLogic
{
    public class MainTopRightPanelGui : AnimGameObjectGui
    {
        public interface IListener
        {
            void OnCloseButtonClick();
        }

        private readonly IListener Listener;
        private readonly TooltipAnimButtonGui CloseButton;

        private MainTopRightPanelGui(IStateMachineShowTooltipPanel stateMachine, GameObject gameObject) : base(gameObject)
        {
            CloseButton = new TooltipAnimButtonGui(LocalizedTextType.Close, stateMachine, GetChild("CloseButton"));
        }

        /// <summary>
        /// This is the only way to build the panel, because the constructor is private.
        /// </summary>
        public static MainTopRightPanelGui Find(IStateMachineShowTooltipPanel stateMachine)
        {
            var gameObject = RenderHelper.Find("MainTopRightPanelGui");
            return new MainTopRightPanelGui(stateMachine, gameObject);
        }

        public void SetListener(IListener listener)
        {
            CloseButton.SetClickAction(listener.OnCloseButtonClick, SoundType.ButtonClick);
        }

        public void OnUpdate(float elapse)
        {
            CloseButton.OnUpdate(elapse);
        }

        public override void Show()
        {
            base.Show();

            CloseButton.ShowAnimation();
        }
    }
}
