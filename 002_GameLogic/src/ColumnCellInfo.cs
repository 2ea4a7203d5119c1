/*
 * Maps a position along one fixed column of the level grid to its cell coordinate.
 */
using Utils;

namespace GameLogic
{
    public class ColumnCellInfo : LineCellInfo
    {
        private readonly Index1<LevelColumn> Column;

        public ColumnCellInfo(Index1<LevelColumn> column, Index1<LevelColorSlot> colorIndex, LevelProgress levelProgress)
            : base(colorIndex, levelProgress)
        {
            Column = column;
        }

        public override Index2<LevelGrid> GetCellCoord(int position)
        {
            // Position 3 in column 5 gives (3, 5), with the position as the first coordinate.
            return new Index2<LevelGrid>(position, Column.Value);
        }
    }
}
