/*
 * Carries a tile's RightCoord index and an integer change of direction as a PuzzleSimple effect.
 */
using Utils;

namespace GameLogic
{
    public class RotatePuzzleFxProcess : FxProcess
    {
        public readonly Index2<RightCoord> TileCoord;
        public readonly int DirectionChange;

        public RotatePuzzleFxProcess(Index2<RightCoord> tileCoord, int directionChange) : base(GroupType.PuzzleSimple)
        {
            TileCoord = tileCoord;
            DirectionChange = directionChange;
        }
    }
}
