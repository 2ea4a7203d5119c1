/*
 * Wraps the scene's main menu panel, which has five tooltip buttons (profile, store, play, help,
 * settings) and an attention icon on the store button. Find locates the panel by name. SetListener
 * routes each button's click, with the click sound, to the matching listener method. OnUpdate and
 * Show pass the frame tick and the show animation to every button.
 */
using DataBaseLib;
using UnityEngine;
using UnityEngine.Events;

namespace GameLogic
{
    public class MainPanelGui : AnimGameObjectGui
    {
        public interface IListener
        {
            void OnProfileButtonClick();
            void OnStoreButtonClick();
            void OnPlayButtonClick();
            void OnHelpButtonClick();
            void OnSettingsButtonClick();
        }

        private readonly IListener Listener;
        private readonly TooltipAnimButtonGui ProfileButton;
        private readonly TooltipAnimButtonGui StoreButton;
        private readonly TooltipAnimButtonGui PlayButton;
        private readonly TooltipAnimButtonGui HelpButton;
        private readonly TooltipAnimButtonGui SettingsButton;
        private readonly ImageGui AttentionIcon;

        /// <summary>
        /// The constructor is private, so instances come only from Find. Each button gets its
        /// localized tooltip key and the state machine that displays tooltips.
        /// </summary>
        private MainPanelGui(IStateMachineShowTooltipPanel stateMachine, GameObject gameObject) : base(gameObject)
        {
            ProfileButton = new TooltipAnimButtonGui(LocalizedTextType.Profile, stateMachine, GetChild("ProfileButton"));
            StoreButton = new TooltipAnimButtonGui(LocalizedTextType.Store, stateMachine, GetChild("StoreButton"));
            PlayButton = new TooltipAnimButtonGui(LocalizedTextType.Levels, stateMachine, GetChild("PlayButton"));
            HelpButton = new TooltipAnimButtonGui(LocalizedTextType.Help, stateMachine, GetChild("HelpButton"));
            SettingsButton = new TooltipAnimButtonGui(LocalizedTextType.Settings, stateMachine, GetChild("SettingsButton"));

            // The attention icon is looked up under the store button, not under the panel root, so
            // the button's hierarchy must contain it.
            AttentionIcon = new ImageGui(StoreButton.GetChild("AttentionIcon"));
        }

        public static MainPanelGui Find(IStateMachineShowTooltipPanel stateMachine)
        {
            var gameObject = RenderHelper.Find("MainPanelGui");
            return new MainPanelGui(stateMachine, gameObject);
        }

        public void SetListener(IListener listener)
        {
            ProfileButton.SetClickAction(listener.OnProfileButtonClick, SoundType.ButtonClick);
            StoreButton.SetClickAction(listener.OnStoreButtonClick, SoundType.ButtonClick);
            PlayButton.SetClickAction(listener.OnPlayButtonClick, SoundType.ButtonClick);
            HelpButton.SetClickAction(listener.OnHelpButtonClick, SoundType.ButtonClick);
            SettingsButton.SetClickAction(listener.OnSettingsButtonClick, SoundType.ButtonClick);
        }

        public void OnUpdate(float elapse)
        {
            ProfileButton.OnUpdate(elapse);
            StoreButton.OnUpdate(elapse);
            PlayButton.OnUpdate(elapse);
            HelpButton.OnUpdate(elapse);
            SettingsButton.OnUpdate(elapse);
        }

        /// <summary>
        /// The base show runs first; then each button starts its own show animation.
        /// </summary>
        public override void Show()
        {
            base.Show();

            ProfileButton.ShowAnimation();
            StoreButton.ShowAnimation();
            PlayButton.ShowAnimation();
            HelpButton.ShowAnimation();
            SettingsButton.ShowAnimation();
        }

        public void SetAttentionVisible(bool visible)
        {
            AttentionIcon.SetActive(visible);
        }
    }
}
