/*
 * Carries the RightCoord index of the tile to select as a PuzzleSimple effect.
 */
using Utils;

namespace GameLogic
{
    public class SelectPuzzleFxProcess : FxProcess
    {
        public readonly Index2<RightCoord> TileCoord;

        public SelectPuzzleFxProcess(Index2<RightCoord> tileCoord) : base(GroupType.PuzzleSimple)
        {
            TileCoord = tileCoord;
        }
    }
}
