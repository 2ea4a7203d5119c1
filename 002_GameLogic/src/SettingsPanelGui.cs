/*
 * Builds and runs the settings window: volume sliders for sound and music, checkboxes for
 * fullscreen and a custom cursor, and buttons for closing, difficulty, instructions and the main
 * menu. Find wraps the scene object named SettingsPanelGui. The StateType chosen there decides
 * whether the OK button or the main menu and back buttons are shown. SetListener wires every
 * control to an IListener, and it must run before any drag ends, because the slider end handlers
 * call the listener. Volume changes apply live to the SoundManager during a drag and are reported
 * to the listener only when the drag ends.
 */
using DataBaseLib;
using UnityEngine;
using UnityEngine.Events;
using Utils;

namespace GameLogic
{
    public class SettingsPanelGui : WindowPanelGui
    {
        /// <summary>
        /// Track limits in the panel's virtual units. The slider maps its handle position between
        /// these limits to a value from 0 to 1.
        /// </summary>
        private const int SliderMinValue = 90;
        private const int SliderMaxValue = 910;

        /// <summary>
        /// Receives every user action from the panel. Each volume callback gets the slider value in
        /// the 0 to 1 range.
        /// </summary>
        public interface IListener
        {
            void OnSettingsOkButtonClick();
            void OnSettingsSetSoundVolume(float volume);
            void OnSettingsSetMusicVolume(float volume);
            void OnChangeFullscreen(bool fullscreen);
            void OnChangeCustomCursor(bool customCursor);
            void OnSettingsDifficultyButtonClick();
            void OnSettingsInstructionButtonClick();
            void OnSettingsMainMenuButtonClick();
            void OnSettingsBackButtonClick();
        }


        private readonly SoundManager SoundManager;

        private readonly GameObjectGui Panel;

        private readonly TooltipAnimButtonGui OkButton;
        /// <summary>
        /// Assigned by SetListener and used by the slider end handlers.
        /// </summary>
        private SettingsPanelGui.IListener Listener;

        private readonly SliderGui SoundSliderGui;
        private readonly SliderGui MusicSliderGui;

        private readonly TextGui SoundCaption;
        private readonly TextGui MusicCaption;

        private readonly CheckboxGui FullscreenCheckbox;
        private readonly CheckboxGui CustomCursorCheckbox;

        private readonly GameObjectGui CaptionFrame;
        private readonly TextGui Caption;

        /// <summary>
        /// The preview sound played while the sound slider is dragged. It is null when no preview
        /// is playing.
        /// </summary>
        private AudioSourceInfo Sound;

        private readonly TooltipAnimButtonGui DifficultyButton;
        private readonly TooltipAnimButtonGui InstructionButton;
        private readonly TooltipAnimButtonGui MainMenuButton;

        private readonly TooltipAnimButtonGui BackButton;

        public enum StateType
        {
            OkButton,
            MainMenuBackButton
        }

        private SettingsPanelGui(StateType stateType, IStateMachineShowTooltipPanel stateMachine, ILocalizer localizer, GameObject gameObject) : base(gameObject)
        {
            SoundManager = SoundManager.Instance;

            Panel = new GameObjectGui(GetChild("Panel"));

            OkButton = new TooltipAnimButtonGui(LocalizedTextType.MenuTooltipCloseSettings, stateMachine, Panel.GetChild("OkButton"));

            SoundSliderGui = new SliderGui(SliderMinValue, SliderMaxValue, SliderController.SliderControllerType.Horisontal, Panel.GetChild("SoundSlider"));
            MusicSliderGui = new SliderGui(SliderMinValue, SliderMaxValue, SliderController.SliderControllerType.Horisontal, Panel.GetChild("MusicSlider"));

            SoundCaption = new TextGui(Panel.GetChild("SoundCaption"));
            MusicCaption = new TextGui(Panel.GetChild("MusicCaption"));

            FullscreenCheckbox = new CheckboxGui(Panel.GetChild("FullscreenCheckbox"), localizer.GetLocalizedText(LocalizedTextType.Full));
            CustomCursorCheckbox = new CheckboxGui(Panel.GetChild("CustomCursorCheckbox"), localizer.GetLocalizedText(LocalizedTextType.UseCustomCursor));
            
            CaptionFrame = new GameObjectGui(Panel.GetChild("CaptionFrame"));
            Caption = new TextGui(CaptionFrame.GetChild("Caption"));
            Caption.SetText(localizer.GetLocalizedText(LocalizedTextType.Settings));

            DifficultyButton = new TooltipAnimButtonGui(LocalizedTextType.MenuTooltipDifficulty, stateMachine, Panel.GetChild("DifficultyButton"));
            DifficultyButton.SetText(localizer.GetLocalizedText(LocalizedTextType.Difficulty));

            InstructionButton = new TooltipAnimButtonGui(LocalizedTextType.MenuTooltipInstruction, stateMachine, Panel.GetChild("InstructionButton"));
            InstructionButton.SetText(localizer.GetLocalizedText(LocalizedTextType.Instruction));

            MainMenuButton = new TooltipAnimButtonGui(LocalizedTextType.MenuTooltipBackToMainMenu, stateMachine, Panel.GetChild("MainMenuButton"));
            MainMenuButton.SetText(localizer.GetLocalizedText(LocalizedTextType.MainMenu));

            BackButton = new TooltipAnimButtonGui(LocalizedTextType.MenuTooltipCloseSettings, stateMachine, Panel.GetChild("BackButton"));
            BackButton.SetText(localizer.GetLocalizedText(LocalizedTextType.Back));

            // On mobile, the two window-mode checkboxes are hidden and the panel's height is set
            // to 1050 virtual units.
            if (PlatformHelper.IsMobile())
            {
                FullscreenCheckbox.SetActive(false);
                CustomCursorCheckbox.SetActive(false);

                var size = Panel.GetVirtualSize2();
                size.Y = 1050;
                Panel.SetSize(size);
            }

            // The panel starts hidden.
            SetActive(false);

            SoundCaption.SetText(localizer.GetLocalizedText(LocalizedTextType.ButtonSounds));
            MusicCaption.SetText(localizer.GetLocalizedText(LocalizedTextType.Music));

            // The OkButton state shows only the OK button. MainMenuBackButton shows only the main
            // menu and back buttons.
            OkButton.SetActive(stateType == StateType.OkButton);

            MainMenuButton.SetActive(stateType == StateType.MainMenuBackButton);
            BackButton.SetActive(stateType == StateType.MainMenuBackButton);
        }

        /// <summary>
        /// Each call wraps the same scene object in a new instance, so two calls give two wrappers
        /// over one panel.
        /// </summary>
        public static SettingsPanelGui Find(StateType stateType, IStateMachineShowTooltipPanel stateMachine, ILocalizer localizer)
        {
            var gameObject = RenderHelper.Find("SettingsPanelGui");
            return new SettingsPanelGui(stateType, stateMachine, localizer, gameObject);
        }

        /// <summary>
        /// Syncs the checkboxes with the current screen mode and with the cursor manager's setting.
        /// </summary>
        public void RefresButtonState(CursorManager cursorManager)
        {
            FullscreenCheckbox.SetSelected(Screen.fullScreen);
            CustomCursorCheckbox.SetSelected(cursorManager.UseCustomCursor);
        }

        /// <summary>
        /// Checkboxes report straight to the listener, and buttons click with the standard click
        /// sound. The sliders go through the private drag handlers below.
        /// </summary>
        public void SetListener(IListener listener)
        {
            Listener = listener;

            OkButton.SetClickAction(listener.OnSettingsOkButtonClick, SoundType.ButtonClick);
            SoundSliderGui.SetDragAction(OnSoundStart, OnSoundProcess, OnSoundEnd);
            MusicSliderGui.SetDragAction(OnMusicStart, OnMusicProcess, OnMusicEnd);

            FullscreenCheckbox.SetListener(listener.OnChangeFullscreen);
            CustomCursorCheckbox.SetListener(listener.OnChangeCustomCursor);

            DifficultyButton.SetClickAction(listener.OnSettingsDifficultyButtonClick, SoundType.ButtonClick);
            InstructionButton.SetClickAction(listener.OnSettingsInstructionButtonClick, SoundType.ButtonClick);
            MainMenuButton.SetClickAction(listener.OnSettingsMainMenuButtonClick, SoundType.ButtonClick);

            BackButton.SetClickAction(listener.OnSettingsBackButtonClick, SoundType.ButtonClick);
        }
        
        /// <summary>
        /// Nothing happens when a music drag starts. The volume is applied as the drag moves and
        /// reported when the drag ends.
        /// </summary>
        private void OnMusicStart(float volume)
        {
        }

        private void OnMusicProcess(float volume)
        {
            SoundManager.SetMusicVolume(volume);
        }

        private void OnMusicEnd(float volume)
        {
            Listener.OnSettingsSetMusicVolume(volume);
        }

        /// <summary>
        /// Plays the preview sound at drag start unless one is already held, so repeated starts do
        /// not stack sounds.
        /// </summary>
        private void OnSoundStart(float volume)
        {
            if (Sound == null)
            {
                Sound = SoundManager.Play(SoundType.MenuSetSoundVolume);
            }
        }

        /// <summary>
        /// Applies the volume live on every drag step. The listener is told only once, in
        /// OnSoundEnd.
        /// </summary>
        private void OnSoundProcess(float volume)
        {
            SoundManager.SetSoundVolume(volume);
        }

        /// <summary>
        /// Reports the final volume, stops and releases the preview, and clears the field so the
        /// next drag can start a new preview.
        /// </summary>
        private void OnSoundEnd(float volume)
        {
            Listener.OnSettingsSetSoundVolume(volume);

            if (Sound != null)
            {
                SoundManager.StopAndDespawn(Sound);
            }

            Sound = null;
        }

        /// <summary>
        /// Forwards the frame to every checkbox, slider and button so their hover, animation and
        /// drag handling advance.
        /// </summary>
        public override void OnUpdate(float elapse)
        {
            base.OnUpdate(elapse);

            FullscreenCheckbox.OnUpdate(elapse);
            CustomCursorCheckbox.OnUpdate(elapse);

            OkButton.OnUpdate(elapse);

            SoundSliderGui.OnUpdate(elapse);
            MusicSliderGui.OnUpdate(elapse);

            DifficultyButton.OnUpdate(elapse);
            InstructionButton.OnUpdate(elapse);

            MainMenuButton.OnUpdate(elapse);
            BackButton.OnUpdate(elapse);
        }

        /// <summary>
        /// Moves both slider handles to the stored volumes. The slider clamps any value outside 0
        /// to 1.
        /// </summary>
        public void RefreshSliderPosition(SettingsManager settingsManager)
        {
            SoundSliderGui.SlidePosition = settingsManager.SoundVolume.Value;
            MusicSliderGui.SlidePosition = settingsManager.MusicVolume.Value;
        }
    }
}
