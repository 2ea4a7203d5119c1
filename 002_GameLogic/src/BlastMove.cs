/*
 * Pairs the two level edits that move a cell's content from one grid coordinate to another: one
 * edit clears the old cell and the other fills the new one.
 */
using DataBaseLib;
using Utils;

namespace GameLogic
{
    public struct BlastMove
    {
        public readonly LevelChangeset RemoveLevelChangeset;
        public readonly LevelChangeset SetLevelChangeset;

        public BlastMove(Index2<LevelGrid> oldCellCoord, Index2<LevelGrid> newCellCoord, Index1<LevelColorSlot> selectedColorIndex, bool dot)
        {
            // With dot set, both edits name the selected color slot and move its dot. Otherwise
            // they move the cell's color without naming a slot.
            if (dot)
            {
                RemoveLevelChangeset = LevelChangeset.RemoveDot(oldCellCoord, selectedColorIndex);
                SetLevelChangeset = LevelChangeset.SetDot(newCellCoord, selectedColorIndex);
            }
            else
            {
                RemoveLevelChangeset = LevelChangeset.RemoveColor(oldCellCoord);
                SetLevelChangeset = LevelChangeset.SetColor(newCellCoord);
            }
        }
    }
}
