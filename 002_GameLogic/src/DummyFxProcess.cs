namespace GameLogic
{
    /// <summary>
    /// Does nothing; processes wait for it to wait for everything it waits for.
    /// </summary>
    public class DummyFxProcess : FxProcess
    {
        public DummyFxProcess() : base(GroupType.PuzzleSimple)
        {
        }
    }
}
