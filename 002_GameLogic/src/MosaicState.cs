namespace GameLogic
{
    /// <summary>
    /// Declaration: the mosaic work fills this state in.
    /// </summary>
    public class MosaicState : State
    {
        public MosaicState(LevelPair levelPair, bool autoComplete, bool fromEditor, StateMachineData stateMachineData, IStateMachine stateMachine)
            : base(stateMachineData, stateMachine)
        {
        }
    }
}
