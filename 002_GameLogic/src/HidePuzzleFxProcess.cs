/*
 * Carries the tile positions to hide as a PuzzleSimple effect; the caller's list is stored by
 * reference.
 */
using System.Collections.Generic;
using Utils;

namespace GameLogic
{
    public class HidePuzzleFxProcess : FxProcess
    {
        public readonly List<Index2<RightCoord>> TilePositionList;

        public HidePuzzleFxProcess(List<Index2<RightCoord>> tilePositionList) : base(GroupType.PuzzleSimple)
        {
            TilePositionList = tilePositionList;
        }
    }
}
