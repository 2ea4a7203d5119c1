/*
 * Carries the list of tile positions to close as a PuzzleSimple effect; the caller's list is
 * stored by reference, not copied.
 */
using System.Collections.Generic;
using Utils;

namespace GameLogic
{
    public class ClosePuzzleFxProcess : FxProcess
    {
        public readonly List<Index2<RightCoord>> TilePositionList;

        public ClosePuzzleFxProcess(List<Index2<RightCoord>> tilePositionList) : base(GroupType.PuzzleSimple)
        {
            TilePositionList = tilePositionList;
        }
    }
}
