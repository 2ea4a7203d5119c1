/*
 * Carries the single RightCoord tile position to open as a PuzzleSimple effect.
 */
using Utils;

namespace GameLogic
{
    public class OpenPuzzleFxProcess : FxProcess
    {
        public readonly Index2<RightCoord> TilePosition;

        public OpenPuzzleFxProcess(Index2<RightCoord> tilePosition) : base(GroupType.PuzzleSimple)
        {
            TilePosition = tilePosition;
        }
    }
}
