namespace GameLogic
{
    /// <summary>
    /// Declaration: the editor work fills this state in.
    /// </summary>
    public class EditorState : State
    {
        public EditorState(StateMachineData stateMachineData, IStateMachine stateMachine) : base(stateMachineData, stateMachine)
        {
        }

        public EditorState(LevelPair levelPair, StateMachineData stateMachineData, IStateMachine stateMachine) : base(stateMachineData, stateMachine)
        {
        }
    }
}
