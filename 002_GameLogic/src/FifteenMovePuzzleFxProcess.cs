/*
 * Describes a tile move as a PuzzleSimple effect, pairing the tile's RightCoord index with a
 * RealCoord index, both stored exactly as given.
 */
using Utils;

namespace GameLogic
{
    public class FifteenMovePuzzleFxProcess : FxProcess
    {
        public readonly Index2<RightCoord> TileRightPosition;
        public readonly Index2<RealCoord> TileRealPosition;

        public FifteenMovePuzzleFxProcess(Index2<RightCoord> tileRightPosition, Index2<RealCoord> tileRealPosition) : base(GroupType.PuzzleSimple)
        {
            TileRightPosition = tileRightPosition;
            TileRealPosition = tileRealPosition;
        }
    }
}
