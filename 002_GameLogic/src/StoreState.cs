namespace GameLogic
{
    /// <summary>
    /// Declaration: the store work fills this state in.
    /// </summary>
    public class StoreState : State
    {
        public StoreState(StateMachineData stateMachineData, IStateMachine stateMachine) : base(stateMachineData, stateMachine)
        {
        }
    }
}
