/*
 * Coordinates the main menu. It receives clicks from the main, top-right, help, settings, profile
 * and difficulty panels through their listener interfaces, chooses which panels to show or hide,
 * and reads and writes profile and settings data through StateMachineData. OnEnter starts each
 * visit, either forcing profile creation when there is no current profile or showing the main
 * menu. OnUpdate forwards the frame time to every panel so their fades keep running. Two flags
 * remember whether help or difficulty was opened from settings, and NeedClosePanel, set in
 * OnEnter, decides whether the top-right panel comes back on each return to the main menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using DataBaseLib;
using UnityEngine;
using Utils;

namespace GameLogic
{
    public class MainMenuController : MainPanelGui.IListener, MainTopRightPanelGui.IListener, HelpPanelGui.IListener,
                                      SettingsPanelGui.IListener, ProfilePanelGui.IListener,
                                      DifficultyPanelGui.IListener
    {
        private readonly SceneHierarchy SceneHierarchy;
        
        private readonly GreetingPanel GreetingPanel;
        private readonly MainPanelGui MainPanelGui;
        private readonly MainTopRightPanelGui MainTopRightPanelGui;
        private readonly ZtmlPanelGui ZtmlPanelGui;
        
        private readonly HelpPanelGui HelpPanelGui;
        private readonly SettingsPanelGui SettingsPanelGui;
        private readonly DifficultyPanelGui DifficultyPanelGui;
        private readonly ProfilePanelGui ProfilePanelGui;

        private readonly StateMachineData StateMachineData;
        private readonly IStateMachine StateMachine;
        
        /// <summary>
        /// Set true only by OnSettingsDifficultyButtonClick. OnDifficultyWindowClose reads it to
        /// return to settings instead of moving on to the level menu.
        /// </summary>
        private bool OpenDifficultyFromSettings = false;   
        /// <summary>
        /// Set true only by OnSettingsInstructionButtonClick. OnHelpOkButtonClick reads it to
        /// choose between settings and the main menu.
        /// </summary>
        private bool OpenHelpFromSettings = false;   


        private StateType State = StateType.Main;
        /// <summary>
        /// True when OnEnter got Show or ShowInstantly for the close button. Each return to the
        /// main menu shows MainTopRightPanelGui only in that case.
        /// </summary>
        private bool NeedClosePanel = false;

        private readonly LogoPersPanelGui LogoPersPanelGui;
        
        private enum StateType
        {
            Main, Profile, Help, Settings
        }
        
        /// <summary>
        /// RefreshProfile runs last because it uses the profile, settings, greeting and main
        /// panels, which must already be assigned. The logo panel is looked up in the scene instead
        /// of being passed in.
        /// </summary>
        public MainMenuController(MainPanelGui mainPanelGui, 
                                 GreetingPanel greetingPanel,
                                 MainTopRightPanelGui mainTopRightPanelGui,
                                 ZtmlPanelGui ztmlPanelGui,
                                 HelpPanelGui helpPanelGui,
                                 SettingsPanelGui settingsPanelGui,
                                 DifficultyPanelGui difficultyPanelGui,
                                 ProfilePanelGui profilePanelGui,
                                 StateMachineData stateMachineData,
                                 IStateMachine stateMachine)
        {
            GreetingPanel = greetingPanel;

            ZtmlPanelGui = ztmlPanelGui;

            MainPanelGui = mainPanelGui;
            MainTopRightPanelGui = mainTopRightPanelGui;
            HelpPanelGui = helpPanelGui;
            SettingsPanelGui = settingsPanelGui;
            DifficultyPanelGui = difficultyPanelGui;
            ProfilePanelGui = profilePanelGui;
            StateMachineData = stateMachineData;
            StateMachine = stateMachine;
            
            LogoPersPanelGui = GameLogic.LogoPersPanelGui.Find();

            SettingsPanelGui.RefreshSliderPosition(stateMachineData.SettingsManager);
            
            SceneHierarchy = new SceneHierarchy();

            RefreshProfile();
        }

        /// <summary>
        /// Example: Hide gives NeedClosePanel false, so later returns leave the top-right panel
        /// hidden. Without a current profile, only the profile panel acts and the main menu is not
        /// shown.
        /// </summary>
        public void OnEnter(AnimationTriggerType closeButtonAnimation, AnimationTriggerType leftArrowButtonAnimation, AnimationTriggerType rightArrowButtonAnimation)
        {
            NeedClosePanel = closeButtonAnimation == AnimationTriggerType.Show ||
                             closeButtonAnimation == AnimationTriggerType.ShowInstantly;
            
            if (StateMachineData.ProfileManager.CurrentProfileRecord.IsUndef())
            {
                ProfilePanelGui.CreateNewProfile();
                State = StateType.Profile;
            }
            else
            {
                RefreshSettingsButtonState();
                MainTopRightPanelGui.Play(closeButtonAnimation);
                MainPanelGui.Show();
                GreetingPanel.SetVisible(true);
                ShowLogo();
            }
        }

        private void RefreshSettingsButtonState()
        {
            SettingsPanelGui.RefresButtonState(StateMachineData.CursorManager);
        }

        /// <summary>
        /// Static, so it outlives a controller instance. Only the first ShowLogo in the process
        /// plays the full Show animation, and later calls use ShowInstantly.
        /// </summary>
        private static bool _firstTimeShow = true;

        private void ShowLogo()
        {
            if (_firstTimeShow)
            {
                LogoPersPanelGui.SetVisible(true);
                LogoPersPanelGui.SetTrigger(AnimationTriggerType.Show);
                _firstTimeShow = false;
            }
            else
            {
                LogoPersPanelGui.SetVisible(true);
                LogoPersPanelGui.SetTrigger(AnimationTriggerType.ShowInstantly);
            }
        }

        /// <summary>
        /// Every panel is updated whatever the menu state, so panels that were just hidden still
        /// finish fading out.
        /// </summary>
        public void OnUpdate(float elapse)
        {
            LogoPersPanelGui.OnUpdate(elapse);
            
            GreetingPanel.OnUpdate(elapse);
            MainPanelGui.OnUpdate(elapse);
            MainTopRightPanelGui.OnUpdate(elapse);
            ZtmlPanelGui.OnUpdate(elapse);

            HelpPanelGui.OnUpdate(elapse);
            SettingsPanelGui.OnUpdate(elapse);
            DifficultyPanelGui.OnUpdate(elapse);
            ProfilePanelGui.OnUpdate(elapse);
        }

        /// <summary>
        /// True only with a current profile that has a bonus to upgrade or an item to buy.
        /// </summary>
        public void RefreshAttention()
        {
            var attentionVisible = StateMachineData.ProfileManager.CurrentProfileRecord.IsDef() && 
                    (StateMachineData.ProfileManager.ExistBonusToUpgrade() ||
                     StateMachineData.ProfileManager.ExistItemToBuy());
            
            MainPanelGui.SetAttentionVisible(attentionVisible);
        }

        private void RefreshGreeting()
        {
            if (StateMachineData.ProfileManager.CurrentProfileRecord.IsDef())
            {
                // For example, if the template contains {name} and the player is Player, that
                // token becomes Player. Every occurrence is replaced.
                var str = StateMachineData.GetLocalizedText(LocalizedTextType.Menu_GreetingTemplate).Replace("{name}", StateMachineData.ProfileManager.CurrentProfile.PlayerName);
             
                GreetingPanel.SetGreetingText(str);
            }
            else
            {
                GreetingPanel.SetGreetingText(string.Empty);
            }
        }

        /// <summary>
        /// Runs after profile creation, removal and selection, and pushes the result into the
        /// profile, settings, greeting and main panels.
        /// </summary>
        private void RefreshProfile()
        {
            foreach (var i in SetInfoHelper.ProfileSet)
            {
                // Exactly one slot is marked selected, the one equal to the settings' current
                // profile index. An empty slot passes a null name.
                var selected = i == StateMachineData.SettingsManager.CurrentProfileIndex;
                var profilerecord = StateMachineData.ProfileManager.ProfileRecord[i];

                if (profilerecord.IsDef())
                {
                    ProfilePanelGui.MainProfilePanelGui.SetProfile(i, profilerecord.Profile.PlayerName, selected);
                }
                else
                {
                    ProfilePanelGui.MainProfilePanelGui.SetProfile(i, null, selected);
                }
            }

            ProfilePanelGui.MainProfilePanelGui.SetEnableCreateButton(StateMachineData.ProfileManager.EnableCreate());
            // OK stays disabled until a current profile exists, so the menu cannot be entered
            // without one.
            ProfilePanelGui.MainProfilePanelGui.SetEnableOk(StateMachineData.ProfileManager.CurrentProfileRecord.IsDef());

            RefreshSettingsButtonState();
            RefreshGreeting();
            RefreshAttention();
        }

        /// <summary>
        /// Returns the first default candidate that no defined profile uses. Because
        /// DefaultPlayerName is an iterator, candidates are produced only as this loop asks for
        /// them, and returning stops the enumeration.
        /// </summary>
        public string GetNewPlayerName()
        {
            foreach (var name in DefaultPlayerName())
            {
                // Names are compared with string ==, which is exact and case-sensitive, and empty
                // slots are skipped before their Profile is read.
                var exist = SetInfoHelper.ProfileSet.Where(index => StateMachineData.ProfileManager.ProfileRecord[index].IsDef()).Any(index => StateMachineData.ProfileManager.ProfileRecord[index].Profile.PlayerName == name);
                if (!exist)
                {
                    return name;
                }
            }

            throw new Utils.ImpossibleHappenException();
        }

        /// <summary>
        /// Yields Player first, then Player followed by Helper.Digit2 of 1, 2 and so on. If Player
        /// is taken, the Digit2(1) form is tried next.
        /// </summary>
        private IEnumerable<string> DefaultPlayerName()
        {
            yield return "Player";

            foreach (var i in Utils.Helper.TraverseInteger(1))
            {
                yield return "Player" + Utils.Helper.Digit2(i);
            }

            // Reached only if TraverseInteger ends.
            throw new Utils.ImpossibleHappenException();
        }

        /// <summary>
        /// Swaps the main menu for the profile panel with the overlay shown. OnProfileOkButtonClick
        /// reverses each step.
        /// </summary>
        public void OnProfileButtonClick()
        {
            LogoPersPanelGui.SetVisible(false);
            
            GreetingPanel.SetVisible(false);
            MainPanelGui.Hide();
            MainTopRightPanelGui.Hide();
            ZtmlPanelGui.SetVisible(true, false);
            ProfilePanelGui.SetVisible(true);
            State = StateType.Profile;
        }

        public void OnStoreButtonClick()
        {
            StateMachine.SetStoreState();
        }

        /// <summary>
        /// A profile with an undefined mode must pick a difficulty first. Clearing
        /// OpenDifficultyFromSettings makes the window's close go on to the level menu.
        /// </summary>
        public void OnPlayButtonClick()
        {
            if (StateMachineData.ProfileManager.CurrentProfile.GameplayMode == GameplayMode.Undef)
            {
                ZtmlPanelGui.SetVisible(true, false);
                DifficultyPanelGui.Show(StateMachineData.ProfileManager.CurrentProfile.GameplayMode);
                OpenDifficultyFromSettings = false;
                
                MainPanelGui.Hide();
                GreetingPanel.SetVisible(false);
                MainTopRightPanelGui.Hide();

            }
            else
            {
                GameplayHelper.SetLevelMenuState(StateMachine, StateMachineData.ProfileManager);
            }
        }

        /// <summary>
        /// Clearing OpenHelpFromSettings makes the help OK button return to the main menu.
        /// </summary>
        public void OnHelpButtonClick()
        {
            LogoPersPanelGui.SetVisible(false);
            
            GreetingPanel.SetVisible(false);
            ZtmlPanelGui.SetVisible(true, false);

            OpenHelpFromSettings = false;
            HelpPanelGui.Show();
            MainPanelGui.Hide();
            MainTopRightPanelGui.Hide();
            State = StateType.Help;
        }

        public void OnSettingsButtonClick()
        {
            LogoPersPanelGui.SetVisible(false);
            
            GreetingPanel.SetVisible(false);
            ZtmlPanelGui.SetVisible(true, false);
            
            SettingsPanelGui.SetVisible(true);
            MainPanelGui.Hide();
            MainTopRightPanelGui.Hide();
            State = StateType.Settings;
        }
        
        /// <summary>
        /// Quits only after the dialogue is confirmed, because Application.Quit is passed as the
        /// confirm action.
        /// </summary>
        public void OnCloseButtonClick()
        {
            StateMachine.ShowDialoguePanel(StateMachineData.GetLocalizedText(LocalizedTextType.Msg_QuitGame), Application.Quit);
        }

        public void OnHelpOkButtonClick()
        {
            // Opened from settings: the overlay stays visible and settings reappear, and the main
            // menu is not restored.
            if (OpenHelpFromSettings)
            {
                HelpPanelGui.Hide();
                SettingsPanelGui.SetVisible(true);
                State = StateType.Settings;
            }
            else
            {
                LogoPersPanelGui.SetVisible(true);
                
                GreetingPanel.SetVisible(true);
                ZtmlPanelGui.SetVisible(false, false);
                MainPanelGui.Show();
                if (NeedClosePanel)
                {
                    MainTopRightPanelGui.Show();
                }
                HelpPanelGui.Hide();
                State = StateType.Main;
            }
        }

        /// <summary>
        /// Restores the same panels that OnSettingsButtonClick hid, with the top-right panel again
        /// depending on NeedClosePanel.
        /// </summary>
        public void OnSettingsOkButtonClick()
        {
            LogoPersPanelGui.SetVisible(true);
            
            GreetingPanel.SetVisible(true);
            ZtmlPanelGui.SetVisible(false);
            SettingsPanelGui.SetVisible(false);
            MainPanelGui.Show();
            if (NeedClosePanel)
            {
                MainTopRightPanelGui.Show();
            }
            State = StateType.Main;
        }

        public void OnSettingsSetSoundVolume(float volume)
        {
            StateMachineData.SettingsManager.SoundVolume.Value = volume;
        }

        public void OnSettingsSetMusicVolume(float volume)
        {
            StateMachineData.SettingsManager.MusicVolume.Value = volume;
        }

        public void OnChangeFullscreen(bool fullscreen)
        {
            RenderHelper.RefreshResolution(fullscreen);
        }

        /// <summary>
        /// Maps true to Professional and false to Casual.
        /// </summary>
        public void OnChangeExpertMode(bool expertMode)
        {
            StateMachineData.ProfileManager.SetGameplayMode(expertMode ? GameplayMode.Professional : GameplayMode.Casual);
        }

        public void OnChangeCustomCursor(bool customCursor)
        {
            StateMachineData.CursorManager.UseCustomCursor = customCursor;
        }

        /// <summary>
        /// Setting the flag makes OnDifficultyWindowClose return to settings instead of starting
        /// the level menu.
        /// </summary>
        public void OnSettingsDifficultyButtonClick()
        {
            SettingsPanelGui.SetVisible(false);
            DifficultyPanelGui.Show(StateMachineData.ProfileManager.CurrentProfile.GameplayMode);
            OpenDifficultyFromSettings = true;
        }

        /// <summary>
        /// Hides the profile panel as well as settings, and sets the flag so the help OK button
        /// brings settings back.
        /// </summary>
        public void OnSettingsInstructionButtonClick()
        {
            SettingsPanelGui.SetVisible(false);
            ProfilePanelGui.SetVisible(false);
            HelpPanelGui.Show();
            OpenHelpFromSettings = true;
            State = StateType.Help;
        }

        public void OnSettingsMainMenuButtonClick()
        {
            throw new Utils.ImpossibleCaseException();
        }

        public void OnSettingsBackButtonClick()
        {
            throw new Utils.ImpossibleHappenException();
        }

        public void OnProfileOkButtonClick()
        {
            LogoPersPanelGui.SetVisible(true);
            
            GreetingPanel.SetVisible(true);
            MainPanelGui.Show();
            if (NeedClosePanel)
            {
                MainTopRightPanelGui.Show();
            }
            ProfilePanelGui.SetVisible(false);
            ZtmlPanelGui.SetVisible(false);
            State = StateType.Main;
        }

        /// <summary>
        /// Removal happens only after the dialogue is confirmed, and it acts on the current profile
        /// index.
        /// </summary>
        public void OnProfileRemoveButtonClick()
        {
            StateMachine.ShowDialoguePanel(StateMachineData.GetLocalizedText(LocalizedTextType.Msg_Profile), OnProfileRemoveConfirm);
        }

        private void OnProfileRemoveConfirm()
        {
            StateMachineData.ProfileManager.Remove(StateMachineData.SettingsManager.CurrentProfileIndex);
            RefreshProfile();
        }

        public ProfilePanelGui.CreateProfileResult CheckPlayerName(string playerName)
        {
            return StateMachineData.ProfileManager.CheckPlayerName(playerName);
        }

        /// <summary>
        /// Hides the overlay, creates the profile and refreshes, then re-runs OnEnter to rebuild
        /// the main menu.
        /// </summary>
        void ProfilePanelGui.IListener.OnProfileCreateButtonClick(string playerName)
        {
            ZtmlPanelGui.SetVisible(false, false);
            StateMachineData.ProfileManager.Create(playerName);
            RefreshProfile();
            
            // Passing Show or Hide from NeedClosePanel keeps its value across the re-entry. If the
            // current record is still undefined, OnEnter starts profile creation again.
            OnEnter(NeedClosePanel ? AnimationTriggerType.Show : AnimationTriggerType.Hide, 
                    AnimationTriggerType.Hide,
                    AnimationTriggerType.Hide);
        }

        public void OnProfileProfileButtonClick(Index1<ProfileSet> index)
        {
            StateMachineData.SettingsManager.CurrentProfileIndex = index;
            RefreshProfile();
        }

        /// <summary>
        /// The chosen mode is saved before routing, so the level menu or the settings panel sees
        /// the new mode.
        /// </summary>
        public void OnDifficultyWindowClose(GameplayMode gameplayMode)
        {
            DifficultyPanelGui.SetVisible(false);
            StateMachineData.ProfileManager.SetGameplayMode(gameplayMode);
            
            if (OpenDifficultyFromSettings)
            {
                SettingsPanelGui.SetVisible(true);
            }
            else
            {
                GameplayHelper.SetLevelMenuState(StateMachine, StateMachineData.ProfileManager);
            }
        }
    }
}
