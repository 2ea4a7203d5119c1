namespace GameLogic
{
    /// <summary>
    /// Declaration: the puzzle work fills this controller in.
    /// </summary>
    public class Puzzle1Controller : IPuzzleController
    {
        public Puzzle1Controller(LevelNumber levelNumber, Puzzle1StartSettings startSettings,
            PuzzlePanelGui puzzlePanelGui, PuzzleTopRightPanelGui puzzleTopRightPanelGui, PuzzleTopLeftPanelGui puzzleTopLeftPanelGui,
            PuzzleHelpPanelGui puzzleHelpPanelGui, PuzzleCompletedPanelGui puzzleCompletedPanelGui, PuzzleWinPanelGui puzzleWinPanelGui,
            ZtmlPanelGui ztmlPanelGui,
            StateMachineData stateMachineData, IStateMachine stateMachine)
        {
        }

        public void OnEnter(AnimationTriggerType closeButtonAnimation, AnimationTriggerType leftArrowButtonAnimation, AnimationTriggerType rightArrowButtonAnimation)
        {
        }

        public void OnExit(bool hideCloseButton, bool hideLeftArrowButton, bool hideRightArrowButton)
        {
        }

        public void OnUpdate(float elapse)
        {
        }

        public bool OnCheatGui()
        {
            return false;
        }

        public void OnPuzzleHelpOkButtonClick()
        {
        }

        public void OnPuzzleWinOkButtonClick()
        {
        }

        public void OnCloseButtonClick()
        {
        }

        public void OnInfoButtonClick()
        {
        }

        public void OnPuzzleCompletedClick()
        {
        }
    }
}
