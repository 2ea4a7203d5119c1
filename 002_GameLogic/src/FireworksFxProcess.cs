namespace GameLogic
{
    /// <summary>
    /// Fireworks over a completed puzzle.
    /// </summary>
    public class FireworksFxProcess : FxProcess
    {
        public FireworksFxProcess() : base(GroupType.PuzzleSimple)
        {
        }
    }
}
