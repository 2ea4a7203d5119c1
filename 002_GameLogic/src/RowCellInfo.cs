/*
 * Maps a position along one level row to its grid cell: the row stays fixed and the position
 * becomes the column.
 */
using Utils;

namespace GameLogic
{
    public class RowCellInfo : LineCellInfo
    {
        private readonly Index1<LevelRow> Row;

        public RowCellInfo(Index1<LevelRow> row, Index1<LevelColorSlot> colorIndex, LevelProgress levelProgress)
            : base(colorIndex, levelProgress)
        {
            Row = row;
        }

        public override Index2<LevelGrid> GetCellCoord(int position)
        {
            return new Index2<LevelGrid>(Row.Value, position);
        }
    }
}
