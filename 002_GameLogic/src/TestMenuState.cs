namespace GameLogic
{
    /// <summary>
    /// Declaration: the test menu work fills this state in.
    /// </summary>
    public class TestMenuState : State
    {
        public TestMenuState(StateMachineData stateMachineData, IStateMachine stateMachine) : base(stateMachineData, stateMachine)
        {
        }
    }
}
