/*
 * Builds the mosaic gameplay state in its constructor. It sizes the canvas, places the grid under
 * the scene's grid centre, creates the level progress and grid manager, and finds the settings,
 * help, difficulty and BlackZtmlPanelGui panels. All of these go to one MosaicController, which is
 * then made the listener of the grid manager and the three panels, so their events reach it.
 * Entering and updating the state only forward to that controller, and the state itself reports
 * gameplay music and its stored panel.
 */
using System.Linq;
using DataBaseLib;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// The mosaic: finds the scene's canvas, grid centre and panels, builds the level's progress
    /// and grid, and routes them to one MosaicController. From the editor or auto-completing, the
    /// player's profile is left alone.
    /// </summary>
    public class MosaicState : State
    {
        private readonly MosaicController MosaicController;
        private readonly BlackZtmlPanelGui BlackZtmlPanelGui;

        public MosaicState(LevelPair levelPair, bool autoComplete, bool fromEditor, StateMachineData stateMachineData, IStateMachine stateMachine)
            : base(stateMachineData, stateMachine)
        {
            MosaicCanvas.Find().SetRealSize();
            var mosaicSceneHierarchy = new MosaicSceneHierarchy(levelPair.LevelData);
            var mosaicEyeController = new MosaicEyeController();

            var profile = stateMachineData.ProfileManager.CurrentProfile;
            // With no current profile, every bonus type starts at Level1, the same defaults a new
            // Profile gets.
            var bonusLevel = profile != null ? profile.BonusLevel : SetInfoHelper.BonusType.ToDictionary(bonusType => bonusType, bonusType => BonusLevelType.Level1);
            // From the editor or when auto-completing, progress calls go to a
            // FakeMosaicProfileManager instead of the real profile manager.
            IMosaicProfileManager profileManager = fromEditor || autoComplete ? new FakeMosaicProfileManager() : stateMachineData.ProfileManager;
            // Without a profile, the difficulty falls back to Normal.
            var levelProgress = new LevelProgress(levelPair.LevelData, levelPair.LevelNumber, bonusLevel, true,
                profile != null ? profile.GameplayMode : GameplayMode.Normal, profileManager, stateMachineData.DataBase);

            var mosaicGridManager = new MosaicGridManager(stateMachineData.ResourceReferenceManager, stateMachine, mosaicSceneHierarchy,
                levelPair.LevelData, levelProgress, stateMachineData.PaletteData, mosaicEyeController);
            var settingsPanelGui = SettingsPanelGui.Find(SettingsPanelGui.StateType.MainMenuBackButton, stateMachine, stateMachineData);
            var helpPanelGui = HelpPanelGui.Find(stateMachine, stateMachineData);
            var difficultyPanelGui = DifficultyPanelGui.Find(stateMachineData, stateMachine);
            // Kept in a field because GetBlackZtmlPanelGui returns it later.
            BlackZtmlPanelGui = GameLogic.BlackZtmlPanelGui.Find();

            MosaicController = new MosaicController(levelPair, autoComplete, fromEditor, mosaicSceneHierarchy, mosaicEyeController, levelProgress,
                mosaicGridManager, bonusLevel, settingsPanelGui, helpPanelGui, difficultyPanelGui, stateMachineData, stateMachine);
            // Listeners can only be set here because the controller is built from these same
            // objects, so it can't exist before them.
            mosaicGridManager.SetListener(MosaicController);
            settingsPanelGui.SetListener(MosaicController);
            helpPanelGui.SetListener(MosaicController);
            difficultyPanelGui.SetListener(MosaicController);
        }

        public override void OnEnter(AnimationTriggerType closeButtonAnimation, AnimationTriggerType leftArrowButtonAnimation, AnimationTriggerType rightArrowButtonAnimation)
        {
            MosaicController.OnEnter();
        }

        public override void OnUpdate(float elapse)
        {
            MosaicController.OnUpdate(elapse);
        }

        public override BlackZtmlPanelGui GetBlackZtmlPanelGui()
        {
            return BlackZtmlPanelGui;
        }

        public override MusicType GetMusicType()
        {
            return MusicType.Gameplay;
        }
    }
}
