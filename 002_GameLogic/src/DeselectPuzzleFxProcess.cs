/*
 * A PuzzleSimple effect that carries no data beyond its own type.
 */
namespace GameLogic
{
    public class DeselectPuzzleFxProcess : FxProcess
    {
        public DeselectPuzzleFxProcess() : base(GroupType.PuzzleSimple)
        {
        }
    }
}
