namespace GameLogic
{
    /// <summary>
    /// Declaration: the paywall work fills this state in.
    /// </summary>
    public class PaywallState : State
    {
        public PaywallState(StateMachineData stateMachineData, IStateMachine stateMachine) : base(stateMachineData, stateMachine)
        {
        }
    }
}
