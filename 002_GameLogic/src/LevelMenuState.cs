/*
 * Builds the level menu screen. It locates each panel in the scene, hands them all to a single
 * LevelMenuController, and registers that controller as each panel's listener. The state's enter,
 * update and exit calls are then passed straight to the controller.
 */
namespace GameLogic
{
    /// <summary>
    /// The level menu: finds the scene's panels and routes them to one LevelMenuController.
    /// </summary>
    public class LevelMenuState : State
    {
        private readonly LevelMenuController LevelMenuController;
        private readonly BlackZtmlPanelGui BlackZtmlPanelGui;

        public LevelMenuState(StateMachineData stateMachineData, IStateMachine stateMachine) : base(stateMachineData, stateMachine)
        {
            var levelBoxContainerGui = LevelBoxContainerGui.Find(stateMachineData, stateMachine);
            var levelArrowPanelGui = LevelArrowPanelGui.Find(stateMachine);
            var levelTopLeftPanelGui = LevelTopLeftPanelGui.Find(stateMachine);
            var levelTopRightPanelGui = LevelTopRightPanelGui.Find(stateMachine);
            var levelHelpPanelGui = LevelHelpPanelGui.Find();
            var achievementPanelGui = AchievementPanelGui.Find(stateMachineData.DataBase, stateMachine);
            // This panel is not given to the controller; the state keeps it only to return it from
            // GetBlackZtmlPanelGui.
            BlackZtmlPanelGui = GameLogic.BlackZtmlPanelGui.Find();

            // The controller is built from the panels found above, so every Find must run first,
            // and the controller must exist before any SetListener call below.
            LevelMenuController = new LevelMenuController(levelBoxContainerGui, levelArrowPanelGui, levelTopLeftPanelGui, levelTopRightPanelGui,
                levelHelpPanelGui, achievementPanelGui, stateMachineData, stateMachine);

            // Every panel reports its input to this one controller, so box, arrow, top, help and
            // achievement events are all handled in one place.
            levelBoxContainerGui.SetListener(LevelMenuController);
            levelArrowPanelGui.SetListener(LevelMenuController);
            levelTopLeftPanelGui.SetListener(LevelMenuController);
            levelTopRightPanelGui.SetListener(LevelMenuController);
            levelHelpPanelGui.SetListener(LevelMenuController);
            achievementPanelGui.SetListener(LevelMenuController);
        }

        public override void OnEnter(AnimationTriggerType closeButtonAnimation, AnimationTriggerType leftArrowButtonAnimation, AnimationTriggerType rightArrowButtonAnimation)
        {
            LevelMenuController.OnEnter(closeButtonAnimation, leftArrowButtonAnimation, rightArrowButtonAnimation);
        }

        public override void OnUpdate(float elapse)
        {
            LevelMenuController.OnUpdate(elapse);
        }

        public override BlackZtmlPanelGui GetBlackZtmlPanelGui()
        {
            return BlackZtmlPanelGui;
        }

        public override void OnExit(bool hideCloseButton, bool hideLeftArrowButton, bool hideRightArrowButton)
        {
            LevelMenuController.OnExit(hideCloseButton, hideLeftArrowButton, hideRightArrowButton);
        }
    }
}
