/*
 * Runs one puzzle level on top of a grid model, a grid renderer and an effects queue that
 * subclasses supply. The constructor creates them in a fixed chain: progress from the shared
 * random source and settings, then the grid manager from the progress, then the effects controller
 * from the grid manager. Every frame, OnUpdate ticks the panels, effects and grid, then calls Win
 * once no effect is running and the progress reports completion. The Enable flag is shared by the
 * help panel, which clears it while open, and Win, which clears it so completion is handled once.
 * Clicking the completed panel records the result, opens the win panel and starts fireworks; the
 * win panel's OK returns to the level menu.
 */
using System;
using DataBaseLib;
using UnityEngine;
using Utils;

namespace GameLogic
{
    public abstract class PuzzleController<TStartSettings, TPuzzleProgress, TGridManager, TPuzzleFxController>
        : IPuzzleController, PuzzleHelpPanelGui.IListener, PuzzleWinPanelGui.IListener, PuzzleTopRightPanelGui.IListener, PuzzleTopLeftPanelGui.IListener, PuzzleCompletedPanelGui.IListener
        where TStartSettings : StartSettings
        where TPuzzleProgress : PuzzleProgress<TStartSettings>
        where TGridManager : IPuzzleGridManager
        where TPuzzleFxController : FxController
    {
        private readonly SceneHierarchy SceneHierarchy;

        protected readonly TStartSettings StartSettings;
        protected readonly Camera Camera;

        private readonly TextGui MosaicNumberText;
        private readonly PuzzlePanelGui PuzzlePanelGui;
        private readonly PuzzleTopRightPanelGui PuzzleTopRightPanelGui;
        private readonly PuzzleTopLeftPanelGui PuzzleTopLeftPanelGui;
        private readonly PuzzleHelpPanelGui PuzzleHelpPanelGui;
        private readonly PuzzleCompletedPanelGui PuzzleCompletedPanelGui;
        private readonly PuzzleWinPanelGui PuzzleWinPanelGui;
        private readonly ZtmlPanelGui ZtmlPanelGui;

        protected readonly StateMachineData StateMachineData;
        private readonly IStateMachine StateMachine;
        private readonly LevelNumber LevelNumber;
        protected readonly TPuzzleProgress Progress;
        protected readonly TGridManager GridManager;
        protected readonly TPuzzleFxController FxController;

        /// <summary>
        /// Gates win detection in OnUpdate; it is false while the help panel is open and stays
        /// false after Win has run.
        /// </summary>
        protected bool Enable = true;

        protected PuzzleController(LevelNumber levelNumber, TStartSettings startSettings,
            PuzzlePanelGui puzzlePanelGui, PuzzleTopRightPanelGui puzzleTopRightPanelGui, PuzzleTopLeftPanelGui puzzleTopLeftPanelGui,
            PuzzleHelpPanelGui puzzleHelpPanelGui, PuzzleCompletedPanelGui puzzleCompletedPanelGui, PuzzleWinPanelGui puzzleWinPanelGui,
            ZtmlPanelGui ztmlPanelGui,
            StateMachineData stateMachineData, IStateMachine stateMachine)
        {
            LevelNumber = levelNumber;
            StartSettings = startSettings;
            PuzzlePanelGui = puzzlePanelGui;
            PuzzleTopRightPanelGui = puzzleTopRightPanelGui;
            PuzzleTopLeftPanelGui = puzzleTopLeftPanelGui;
            PuzzleHelpPanelGui = puzzleHelpPanelGui;
            PuzzleCompletedPanelGui = puzzleCompletedPanelGui;
            PuzzleWinPanelGui = puzzleWinPanelGui;
            ZtmlPanelGui = ztmlPanelGui;
            StateMachine = stateMachine;
            StateMachineData = stateMachineData;

            // The scene must contain an object named "MosaicNumberText"; it is labelled with the
            // level's sublevel total number.
            MosaicNumberText = new TextGui(RenderHelper.Find("MosaicNumberText"));
            MosaicNumberText.SetText(GameplayHelper.GetSublevelTotalNumber(LevelNumber));

            SceneHierarchy = new SceneHierarchy();
            // Camera.main is Unity's camera tagged MainCamera, read once here for subclasses to
            // use when picking tiles.
            Camera = Camera.main;

            // The order matters: the grid manager takes the progress and the effects controller
            // takes the grid manager. These abstract calls run from the base constructor, so
            // overrides must not rely on fields that a subclass constructor sets.
            Progress = ConstructPuzzleProgress(stateMachineData.Random, startSettings);
            GridManager = ConstructGridManager(Progress);
            FxController = ConstructPuzzleFxController(GridManager);

            PuzzleTopLeftPanelGui.ShowInstantly();
        }

        protected abstract TPuzzleProgress ConstructPuzzleProgress(System.Random random, TStartSettings startSettings);
        protected abstract TGridManager ConstructGridManager(TPuzzleProgress progress);
        protected abstract TPuzzleFxController ConstructPuzzleFxController(TGridManager gridManager);
        
        public void OnCloseButtonClick()
        {
            // Shows a confirmation dialogue, and only its confirm callback leaves to the level
            // menu, so the puzzle keeps running until the player confirms.
            StateMachine.ShowDialoguePanel(
                StateMachineData.GetLocalizedText(LocalizedTextType.PuzzleAbortWindowText),
                () => { GameplayHelper.SetLevelMenuState(StateMachine, StateMachineData.ProfileManager); });
        }

        public void OnInfoButtonClick()
        {
            ZtmlPanelGui.SetVisible(true);
            // Disabling here keeps OnUpdate from calling Win while the description is on screen;
            // OnPuzzleHelpOkButtonClick turns it back on.
            PuzzleHelpPanelGui.Show(GetPuzzleDesription());
            Enable = false;
        }

        public virtual void OnUpdate(float elapse)
        {
            ZtmlPanelGui.OnUpdate(elapse);
            PuzzleTopRightPanelGui.OnUpdate(elapse);
            PuzzleTopLeftPanelGui.OnUpdate(elapse);
            PuzzleHelpPanelGui.OnUpdate(elapse);
            PuzzleCompletedPanelGui.OnUpdate(elapse);
            PuzzleWinPanelGui.OnUpdate(elapse);

            // Effects advance before the grid, so the InProcess check below sees this frame's
            // effect state.
            FxController.OnUpdate(elapse);

            GridManager.OnUpdate(elapse);

            // Waiting until no effect is in progress lets the animation of the last move finish
            // before the completed panel appears.
            if (!FxController.InProcess())
            {
                // Complete stays true once set, so without the Enable check Win would run again
                // every frame.
                if (Progress.Complete && Enable)
                {
                    Win();
                }
            }
        }

        public void OnEnter(AnimationTriggerType closeButtonAnimation, AnimationTriggerType leftArrowButtonAnimation, AnimationTriggerType rightArrowButtonAnimation)
        {
            // Plays the supplied close-button animation on the top-right panel.
            PuzzleTopRightPanelGui.Play(closeButtonAnimation);
        }

        public void OnExit(bool hideCloseButton, bool hideLeftArrowButton, bool hideRightArrowButton)
        {
            // The top-right panel is hidden only when the caller asks for the close button to be
            // hidden.
            if (hideCloseButton)
            {
                PuzzleTopRightPanelGui.Hide();
            }
        }

        protected abstract string GetPuzzleDesription();

        public void OnPuzzleHelpOkButtonClick()
        {
            ZtmlPanelGui.SetVisible(false);
            PuzzleHelpPanelGui.Hide();
            Enable = true;
        }

        protected void Win()
        {
            // Cleared first, so the next OnUpdate finds Enable false and does not call Win a
            // second time.
            Enable = false;
            PuzzleCompletedPanelGui.Show();
            // Each puzzle subclass adds its own reaction after the completed panel is shown.
            OnWin();
        }

        protected abstract void OnWin();

        public void OnPuzzleWinOkButtonClick()
        {
            GameplayHelper.SetLevelMenuState(StateMachine, StateMachineData.ProfileManager);
        }

        public bool OnCheatGui()
        {
            // Forwards the cheat key state for P to the effects controller; this method always
            // returns false.
            FxController.OnCheatGui(StateMachineData.CheatManager.GetCheatKey(KeyCode.P));
            return false;
        }

        public void OnPuzzleCompletedClick()
        {
            // The reward flag and the money are read before CompleteSublevel, and the money again
            // after it, because completing the sublevel can change both. The win panel needs the
            // before and after amounts to show the gain.
            bool firstTwoStarReward = StateMachineData.ProfileManager.ExistMoneyReward(LevelNumber);
            int beforeMoney = StateMachineData.ProfileManager.CurrentProfile.Money;
            StateMachineData.ProfileManager.CompleteSublevel(LevelNumber, 3);
            int afterMoney = StateMachineData.ProfileManager.CurrentProfile.Money;

            PuzzleCompletedPanelGui.Hide();
            PuzzleWinPanelGui.Show(beforeMoney, afterMoney, firstTwoStarReward);
            PuzzleTopRightPanelGui.Hide();
            PuzzleTopLeftPanelGui.Hide();
            // Turns on the Ztml panel behind the win panel, as OnInfoButtonClick does for the help
            // panel.
            ZtmlPanelGui.SetVisible(true);

            SoundManager.Instance.Play(SoundType.PuzzleCompleted);

            // Queues the fireworks effect that the progress returns for a completed puzzle.
            FxController.Execute(Progress.OnCompletePanelClick());
        }
    }
}
