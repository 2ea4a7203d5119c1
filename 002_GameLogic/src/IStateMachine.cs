namespace GameLogic
{
    /// <summary>
    /// What states and their controllers may ask of the state machine.
    /// </summary>
    public interface IStateMachine : IStateMachineSwitcher, IStateMachineShowDialoguePanel, IStateMachineShowTooltipPanel
    {
    }
}
