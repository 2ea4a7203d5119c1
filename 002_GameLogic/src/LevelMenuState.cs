namespace GameLogic
{
    /// <summary>
    /// Declaration: the level menu work fills this state in.
    /// </summary>
    public class LevelMenuState : State
    {
        public LevelMenuState(StateMachineData stateMachineData, IStateMachine stateMachine) : base(stateMachineData, stateMachine)
        {
        }
    }
}
