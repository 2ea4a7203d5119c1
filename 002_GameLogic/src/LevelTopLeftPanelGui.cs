/*
 * Animated top-left panel of the level screen that holds one tooltip button. Show fires the
 * panel's show trigger and then starts the button's own animation. OnUpdate advances only the
 * button, and SetListener routes its clicks to the listener's paywall handler.
 */
using UnityEngine;
using UnityEngine.UI;
using Utils;
using DataBaseLib;
using UnityEngine.Events;

namespace GameLogic
{
    public class LevelTopLeftPanelGui : AnimGameObjectGui
    {
        public interface IListener
        {
            void OnPaywallButtonClick();
        }

        private readonly IListener Listener;

        private readonly TooltipAnimButtonGui PaywallButton;

        private LevelTopLeftPanelGui(IStateMachineShowTooltipPanel stateMachine, GameObject gameObject) : base(gameObject)
        {
            PaywallButton = new TooltipAnimButtonGui(LocalizedTextType.CloseButton_Tooltip, stateMachine, GetChild("PaywallButton"));
        }

        public static LevelTopLeftPanelGui Find(IStateMachineShowTooltipPanel stateMachine)
        {
            GameObject gameObject = RenderHelper.Find("LevelTopLeftPanelGui");
            return new LevelTopLeftPanelGui(stateMachine, gameObject);
        }

        public void OnUpdate(float elapse)
        {
            PaywallButton.OnUpdate(elapse);
        }

        public override void Show()
        {
            base.Show();
            PaywallButton.ShowAnimation();
        }

        /// <summary>
        /// The listener must be non-null, because its method is bound here as the click action.
        /// </summary>
        public void SetListener(IListener listener)
        {
            PaywallButton.SetClickAction(listener.OnPaywallButtonClick, SoundType.ItButtonClick);
        }
    }
}
