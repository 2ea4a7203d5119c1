/*
 * Holds two RightCoord indices and two RealCoord indices as a PuzzleSimple effect, stored exactly
 * as passed, in the order right 1, right 2, real 1, real 2.
 */
using Utils;

namespace GameLogic
{
    public class SwapPuzzleFxProcess : FxProcess
    {
        public readonly Index2<RightCoord> RightTileCoord1;
        public readonly Index2<RightCoord> RightTileCoord2;
        public readonly Index2<RealCoord> RealTileCoord1;
        public readonly Index2<RealCoord> RealTileCoord2;

        public SwapPuzzleFxProcess(Index2<RightCoord> rightTileCoord1, Index2<RightCoord> rightTileCoord2, Index2<RealCoord> realTileCoord1, Index2<RealCoord> realTileCoord2)
            : base(GroupType.PuzzleSimple)
        {
            RightTileCoord1 = rightTileCoord1;
            RightTileCoord2 = rightTileCoord2;
            RealTileCoord1 = realTileCoord1;
            RealTileCoord2 = realTileCoord2;
        }
    }
}
