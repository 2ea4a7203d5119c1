namespace GameLogic
{
    /// <summary>
    /// A puzzle kind's controller, as PuzzleState drives it; it listens to all five puzzle panels.
    /// </summary>
    public interface IPuzzleController : PuzzleHelpPanelGui.IListener, PuzzleWinPanelGui.IListener, PuzzleTopRightPanelGui.IListener,
                                         PuzzleTopLeftPanelGui.IListener, PuzzleCompletedPanelGui.IListener
    {
        void OnEnter(AnimationTriggerType closeButtonAnimation, AnimationTriggerType leftArrowButtonAnimation, AnimationTriggerType rightArrowButtonAnimation);
        void OnExit(bool hideCloseButton, bool hideLeftArrowButton, bool hideRightArrowButton);
        void OnUpdate(float elapse);
        bool OnCheatGui();
    }
}
