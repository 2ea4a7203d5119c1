/*
 * Runs the main menu as one state of the state machine. The constructor finds each menu panel in
 * the scene, builds a single MainMenuController from them, and makes that controller the click
 * listener of six panels. Frame updates and state entry are passed straight to the controller. Two
 * Unity immediate-mode GUI hooks add developer buttons: OnGui shows them for one specific player
 * name, and OnCheatGui shows them when cheats are on. On exit the state only hides the top-right
 * close panel.
 */
using Utils;
using DataBaseLib;
using UnityEngine;

namespace GameLogic
{
    public class MainMenuState : State
    {
        private readonly GreetingPanel GreetingPanel;
        private readonly MainPanelGui MainPanelGui;
        private readonly MainTopRightPanelGui MainTopRightPanelGui;
        private readonly ZtmlPanelGui ZtmlPanelGui;
        private readonly BlackZtmlPanelGui BlackZtmlPanelGui;
        private readonly HelpPanelGui HelpPanelGui;
        private readonly SettingsPanelGui SettingsPanelGui;
        private readonly DifficultyPanelGui DifficultyPanelGui;
        private readonly ProfilePanelGui ProfilePanelGui;

        private readonly MainMenuController MainMenuController;

        /// <summary>
        /// Order matters here: every panel must be found before MainMenuController is built from
        /// them, and listeners can only be attached once that controller exists.
        /// ProfilePanelGui.Find takes stateMachineData as its ILocalizer.
        /// </summary>
        public MainMenuState(StateMachineData stateMachineData, IStateMachine stateMachine)
            : base(stateMachineData, stateMachine)
        {
            GreetingPanel = GreetingPanel.Find();
            MainPanelGui = MainPanelGui.Find(stateMachine);
            MainTopRightPanelGui = MainTopRightPanelGui.Find(stateMachine);
            ZtmlPanelGui = GameLogic.ZtmlPanelGui.Find();
            HelpPanelGui = GameLogic.HelpPanelGui.Find(stateMachine, stateMachineData);
            SettingsPanelGui = GameLogic.SettingsPanelGui.Find(SettingsPanelGui.StateType.OkButton, stateMachine, stateMachineData);
            DifficultyPanelGui = GameLogic.DifficultyPanelGui.Find(stateMachineData, stateMachine);
            ProfilePanelGui = GameLogic.ProfilePanelGui.Find(stateMachine, stateMachineData);
            // BlackZtmlPanelGui is not given to the controller; only GetBlackZtmlPanelGui returns
            // it.
            BlackZtmlPanelGui = GameLogic.BlackZtmlPanelGui.Find();

            MainMenuController = new MainMenuController(
                MainPanelGui, GreetingPanel, MainTopRightPanelGui, ZtmlPanelGui, 
                HelpPanelGui, SettingsPanelGui, DifficultyPanelGui, ProfilePanelGui,
                stateMachineData, stateMachine);

            // All six clickable panels report to the same controller instance.
            MainPanelGui.SetListener(MainMenuController);
            MainTopRightPanelGui.SetListener(MainMenuController);
            HelpPanelGui.SetListener(MainMenuController);
            SettingsPanelGui.SetListener(MainMenuController);
            ProfilePanelGui.SetListener(MainMenuController);
            DifficultyPanelGui.SetListener(MainMenuController);
        }

        public override void OnUpdate(float elapse)
        {
            MainMenuController.OnUpdate(elapse);
        }

        public override void OnEnter(AnimationTriggerType closeButtonAnimation, AnimationTriggerType leftArrowButtonAnimation,  AnimationTriggerType rightArrowButtonAnimation)
        {
            MainMenuController.OnEnter(closeButtonAnimation, leftArrowButtonAnimation, rightArrowButtonAnimation);
        }

        /// <summary>
        /// Each GUILayout.Button call returns true only in the pass where it was clicked. The
        /// buttons are drawn only when a profile is loaded and its player name equals the fixed
        /// name. The null check comes first, so with no profile nothing is drawn.
        /// </summary>
        public override void OnGui()
        {
            if (StateMachineData.ProfileManager.CurrentProfile != null &&
                StateMachineData.ProfileManager.CurrentProfile.PlayerName == "superdevplayer")
            {
                if (GUILayout.Button("Editor", GUILayout.Width(180), GUILayout.Height(50.0f)))
                {
                    StateMachine.SetEditorState();
                }

                if (GUILayout.Button("Reset purchase", GUILayout.Width(180), GUILayout.Height(50)))
                {
                    StateMachineData.SettingsManager.PurchaseUnlockAllLevels.Value = false;
                }
            }
        }

        /// <summary>
        /// Returns true if any button was pressed in this pass, so the caller knows to refresh.
        /// "Complete all levels" is always offered; the other four buttons need SuperCheatEnabled.
        /// </summary>
        public override bool OnCheatGui()
        {
            bool refreshCheat = false;
            if (GUILayout.Button("Complete all levels", GUILayout.Width(180), GUILayout.Height(50)))
            {
                StateMachineData.ProfileManager.CheatCompleteAll();
                refreshCheat = true;
            }

            if (StateMachineData.CheatManager.SuperCheatEnabled)
            {
                if (GUILayout.Button("Editor", GUILayout.Width(180), GUILayout.Height(50)))
                {
                    StateMachine.SetEditorState();
                    refreshCheat = true;
                }

                if (GUILayout.Button("Test menu", GUILayout.Width(180), GUILayout.Height(50)))
                {
                    StateMachine.SetTestMenuState();
                    refreshCheat = true;
                }

                if (GUILayout.Button("Reset current profile", GUILayout.Width(180), GUILayout.Height(50)))
                {
                    StateMachineData.ProfileManager.Reset();
                    refreshCheat = true;
                }

                if (GUILayout.Button("Reset all profiles", GUILayout.Width(180), GUILayout.Height(50)))
                {
                    StateMachineData.SettingsManager.ResetAllProfile();
                    refreshCheat = true;
                }

                if (GUILayout.Button("Reset purchase", GUILayout.Width(180), GUILayout.Height(50)))
                {
                    StateMachineData.SettingsManager.PurchaseUnlockAllLevels.Value = false;
                    refreshCheat = true;
                }
            }

            return refreshCheat;
        }

        public override BlackZtmlPanelGui GetBlackZtmlPanelGui()
        {
            return BlackZtmlPanelGui;
        }

        /// <summary>
        /// Only hideCloseButton has an effect; the arrow flags change nothing here.
        /// </summary>
        public override void OnExit(bool hideCloseButton, bool hideLeftArrowButton, bool hideRightArrowButton)
        {
            if (hideCloseButton)
            {
                MainTopRightPanelGui.Hide();
            }
        }
    }
}
