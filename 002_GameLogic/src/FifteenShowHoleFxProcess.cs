/*
 * A PuzzleSimple effect with no data beyond its own type.
 */
namespace GameLogic
{
    public class FifteenShowHoleFxProcess : FxProcess
    {
        public FifteenShowHoleFxProcess() : base(GroupType.PuzzleSimple)
        {
        }
    }
}
