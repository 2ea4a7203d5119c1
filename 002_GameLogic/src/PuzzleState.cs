/*
 * Acts as the state-machine state for a puzzle level. The constructor finds every puzzle panel in
 * the scene, then builds the controller that matches the concrete start-settings type, passing it
 * the shared panels. After that it registers the controller as listener on the top-right,
 * top-left, help, completed and win panels. Enter, exit, update and cheat calls are forwarded to
 * the controller. The state itself provides only the black Ztml panel and gameplay music.
 */
using DataBaseLib;
using UnityEngine;
using Utils;

namespace GameLogic
{
    public class PuzzleState : State
    {
        private readonly PuzzlePanelGui PuzzlePanelGui;
        private readonly PuzzleTopRightPanelGui PuzzleTopRightPanelGui;
        private readonly PuzzleTopLeftPanelGui PuzzleTopLeftPanelGui;
        private readonly PuzzleHelpPanelGui PuzzleHelpPanelGui;
        private readonly PuzzleCompletedPanelGui PuzzleCompletedPanelGui;
        private readonly PuzzleWinPanelGui PuzzleWinPanelGui;
        private readonly ZtmlPanelGui ZtmlPanelGui;
        private readonly BlackZtmlPanelGui BlackZtmlPanelGui;

        private readonly IPuzzleController PuzzleController;
        private readonly StartSettings StartSettings;

        private readonly LevelNumber LevelNumber;

        public PuzzleState(LevelNumber levelNumber, StartSettings startSettings, StateMachineData stateMachineData, IStateMachine stateMachine)
            : base(stateMachineData, stateMachine)
        {
            // The panels must exist before the controller is built, because its constructor uses
            // them.
            PuzzlePanelGui = GameLogic.PuzzlePanelGui.Find();
            PuzzleTopRightPanelGui = GameLogic.PuzzleTopRightPanelGui.Find(stateMachine);
            PuzzleTopLeftPanelGui = GameLogic.PuzzleTopLeftPanelGui.Find(stateMachine);
            PuzzleHelpPanelGui = GameLogic.PuzzleHelpPanelGui.Find(stateMachine);
            PuzzleCompletedPanelGui = GameLogic.PuzzleCompletedPanelGui.Find(stateMachineData);
            PuzzleWinPanelGui = GameLogic.PuzzleWinPanelGui.Find(stateMachineData, stateMachine);
            ZtmlPanelGui = GameLogic.ZtmlPanelGui.Find();
            BlackZtmlPanelGui = GameLogic.BlackZtmlPanelGui.Find();

            // These checks use "is", which also matches subclasses, so if one settings type ever
            // derived from another, the earlier branch would take it.
            if (startSettings is Puzzle1StartSettings)
            {
                PuzzleController = new Puzzle1Controller(levelNumber, startSettings as Puzzle1StartSettings, PuzzlePanelGui, PuzzleTopRightPanelGui, PuzzleTopLeftPanelGui,
                    PuzzleHelpPanelGui, PuzzleCompletedPanelGui, PuzzleWinPanelGui, ZtmlPanelGui, stateMachineData, stateMachine);
            }
            else if (startSettings is Puzzle2StartSettings)
            {
                PuzzleController = new Puzzle2Controller(levelNumber, startSettings as Puzzle2StartSettings, PuzzlePanelGui, PuzzleTopRightPanelGui, PuzzleTopLeftPanelGui,
                    PuzzleHelpPanelGui, PuzzleCompletedPanelGui, PuzzleWinPanelGui, ZtmlPanelGui, stateMachineData, stateMachine);
            }
            else if (startSettings is Puzzle3StartSettings)
            {
                PuzzleController = new Puzzle3Controller(levelNumber, startSettings as Puzzle3StartSettings, PuzzlePanelGui, PuzzleTopRightPanelGui, PuzzleTopLeftPanelGui,
                    PuzzleHelpPanelGui, PuzzleCompletedPanelGui, PuzzleWinPanelGui, ZtmlPanelGui, stateMachineData, stateMachine);
            }
            else if (startSettings is Puzzle4StartSettings)
            {
                PuzzleController = new Puzzle4Controller(levelNumber, startSettings as Puzzle4StartSettings, PuzzlePanelGui, PuzzleTopRightPanelGui, PuzzleTopLeftPanelGui,
                    PuzzleHelpPanelGui, PuzzleCompletedPanelGui, PuzzleWinPanelGui, ZtmlPanelGui, stateMachineData, stateMachine);
            }
            else if (startSettings is Puzzle5StartSettings)
            {
                PuzzleController = new Puzzle5Controller(levelNumber, startSettings as Puzzle5StartSettings, PuzzlePanelGui, PuzzleTopRightPanelGui, PuzzleTopLeftPanelGui,
                    PuzzleHelpPanelGui, PuzzleCompletedPanelGui, PuzzleWinPanelGui, ZtmlPanelGui, stateMachineData, stateMachine);
            }
            else throw new ImpossibleHappenException();

            // Listeners are set only after the controller exists. Until then the panel buttons
            // have no click actions.
            PuzzleTopRightPanelGui.SetListener(PuzzleController);
            PuzzleTopLeftPanelGui.SetListener(PuzzleController);
            PuzzleHelpPanelGui.SetListener(PuzzleController);
            PuzzleCompletedPanelGui.SetListener(PuzzleController);
            PuzzleWinPanelGui.SetListener(PuzzleController);
        }

        public override void OnEnter(AnimationTriggerType closeButtonAnimation, AnimationTriggerType leftArrowButtonAnimation, AnimationTriggerType rightArrowButtonAnimation)
        {
            // All three animation triggers are handed to the controller.
            PuzzleController.OnEnter(closeButtonAnimation, leftArrowButtonAnimation, rightArrowButtonAnimation);
        }

        public override void OnExit(bool hideCloseButton, bool hideLeftArrowButton, bool hideRightArrowButton)
        {
            PuzzleController.OnExit(hideCloseButton, hideLeftArrowButton, hideRightArrowButton);
        }

        public override void OnUpdate(float elapse)
        {
            PuzzleController.OnUpdate(elapse);
        }

        public override BlackZtmlPanelGui GetBlackZtmlPanelGui()
        {
            return BlackZtmlPanelGui;
        }

        /// <summary>
        /// The result comes straight from the controller.
        /// </summary>
        public override bool OnCheatGui()
        {
            return PuzzleController.OnCheatGui();
        }

        public override MusicType GetMusicType()
        {
            return MusicType.Gameplay;
        }
    }
}
