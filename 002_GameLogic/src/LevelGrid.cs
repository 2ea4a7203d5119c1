using Utils;

namespace GameLogic
{
    /// <summary>
    /// The cells of a level, row first; LevelRow and LevelColumn are its two axes.
    /// </summary>
    public class LevelGrid : SetInfo2<LevelGrid>
    {
        public readonly LevelRow LevelRow;
        public readonly LevelColumn LevelColumn;

        public LevelGrid(int rowCount, int columnCount) : base(rowCount, columnCount, 0, 0)
        {
            LevelRow = new LevelRow(rowCount);
            LevelColumn = new LevelColumn(columnCount);
        }
    }
}
