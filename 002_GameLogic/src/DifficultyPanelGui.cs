/*
 * Difficulty-choice window with one radio button and one description per mode, plus an OK button.
 * A click on a mode button stores that mode, and Refresh redraws every button from it; OK hands
 * the stored mode to the listener. Show sets the starting mode before the window appears, and
 * SetListener is where all click actions are attached. OnUpdate forwards elapsed time to the base
 * and to the three buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using DataBaseLib;

namespace GameLogic
{
    public class DifficultyPanelGui : WindowPanelGui
    {
        public interface IListener
        {
            void OnDifficultyWindowClose(GameplayMode gameplayMode);
        }

        private readonly GameObjectGui CaptionFrame;
        private readonly TextGui Caption;

        private readonly RadioButtonGui NormalButton;
        private readonly RadioButtonGui ExpertButton;

        private readonly TextGui NormalDescription;
        private readonly TextGui ExpertDescription;
        private readonly TooltipAnimButtonGui OkButton;

        private IListener Listener;
        private GameplayMode GameplayMode;

        /// <summary>
        /// Each radio button gets its label in its constructor call and again through SetText.
        /// Until the first Refresh, the normal button is forced to be available and interactable.
        /// </summary>
        public DifficultyPanelGui(ILocalizer localizer, IStateMachineShowTooltipPanel stateMachine, GameObject gameObject)
            : base(gameObject)
        {
            CaptionFrame = new GameObjectGui(GetChild("CaptionFrame"));
            Caption = new TextGui(CaptionFrame.GetChild("Caption"));
            Caption.SetText(localizer.GetLocalizedText(LocalizedTextType.Message_DifficultyWindow));
            
            NormalButton = new RadioButtonGui(GetChild("NormalButton"), localizer.GetLocalizedText(LocalizedTextType.Message_DifficultyWindow_NormalMode));
            ExpertButton = new RadioButtonGui(GetChild("ExpertButton"), localizer.GetLocalizedText(LocalizedTextType.Message_DifficultyWindow_ExpertMode));

            NormalDescription = new TextGui(GetChild("NormalDescription"));
            ExpertDescription = new TextGui(GetChild("ExpertDescription"));

            OkButton = new TooltipAnimButtonGui(LocalizedTextType.Button_Accept_Tooltip, stateMachine, GetChild("OkButton"));

            NormalButton.SetText(localizer.GetLocalizedText(LocalizedTextType.Message_DifficultyWindow_NormalMode));
            NormalDescription.SetText(localizer.GetLocalizedText(LocalizedTextType.Message_DifficultyWindow_NormalModeDescription));
            ExpertButton.SetText(localizer.GetLocalizedText(LocalizedTextType.Message_DifficultyWindow_ExpertMode));
            ExpertDescription.SetText(localizer.GetLocalizedText(LocalizedTextType.Message_DifficultyWindow_ExpertModeDescription));

            NormalButton.SetAvailable(true);
            NormalButton.SetInteractable(true);
        }

        public static DifficultyPanelGui Find(ILocalizer localizer, IStateMachineShowTooltipPanel stateMachine)
        {
            GameObject gameObject = RenderHelper.Find("DifficultyPanelGui");
            return new DifficultyPanelGui(localizer, stateMachine, gameObject);
        }

        /// <summary>
        /// Click handlers are attached only here, not in the constructor. The OK lambda reads
        /// GameplayMode at click time, so it reports the latest choice, not the value held when it
        /// was wired.
        /// </summary>
        public void SetListener(IListener listener)
        {
            Listener = listener;

            NormalButton.SetClickAction(() => { OnClick(GameplayMode.Normal); }, SoundType.ItButtonClick);
            ExpertButton.SetClickAction(() => { OnClick(GameplayMode.Expert); }, SoundType.ItButtonClick);
            OkButton.SetClickAction(() => { Listener.OnDifficultyWindowClose(GameplayMode); }, SoundType.ItButtonClick);
        }

        private void OnClick(GameplayMode gameplayMode)
        {
            GameplayMode = gameplayMode;
            Refresh();
        }

        public override void OnUpdate(float elapse)
        {
            base.OnUpdate(elapse);

            NormalButton.OnUpdate(elapse);
            ExpertButton.OnUpdate(elapse);
            OkButton.OnUpdate(elapse);
        }

        /// <summary>
        /// Derives every button state from GameplayMode. For example, with Normal the OK button is
        /// interactable, and the normal button is selected but neither available nor interactable.
        /// The expert button is then available, interactable and unselected. With Unsellected both
        /// mode buttons are enabled and unselected, and OK stays disabled.
        /// </summary>
        private void Refresh()
        {
            OkButton.SetInteractable(GameplayMode != GameplayMode.Unsellected);

            NormalButton.SetAvailable(GameplayMode != GameplayMode.Normal);
            ExpertButton.SetAvailable(GameplayMode != GameplayMode.Expert);
            NormalButton.SetInteractable(GameplayMode != GameplayMode.Normal);
            ExpertButton.SetInteractable(GameplayMode != GameplayMode.Expert);

            NormalButton.SetSelected(GameplayMode == GameplayMode.Normal);
            ExpertButton.SetSelected(GameplayMode == GameplayMode.Expert);
        }

        /// <summary>
        /// Refresh runs before the window becomes visible, so it never appears with button states
        /// left over from an earlier choice.
        /// </summary>
        public void Show(GameplayMode gameplayMode)
        {
            GameplayMode = gameplayMode;
            Refresh();
            SetVisible(true);
        }
    }
}
