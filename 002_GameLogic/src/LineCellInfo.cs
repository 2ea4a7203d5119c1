using Utils;

namespace GameLogic
{
    /// <summary>
    /// One row or column seen by one colour: positions along the line map to grid cells, and a
    /// cell is known once it is opened or dotted in that colour.
    /// </summary>
    public abstract class LineCellInfo
    {
        protected readonly Index1<LevelColorSlot> ColorIndex;
        protected readonly LevelProgress LevelProgress;

        protected LineCellInfo(Index1<LevelColorSlot> colorIndex, LevelProgress levelProgress)
        {
            ColorIndex = colorIndex;
            LevelProgress = levelProgress;
        }

        public abstract Index2<LevelGrid> GetCellCoord(int position);

        public bool CellUnknown(int position)
        {
            return LevelProgress.IsUnknown(GetCellCoord(position), ColorIndex);
        }

        /// <summary>
        /// For a known cell: its colour if opened, else the empty colour (it is dotted, so it is not
        /// of this line's colour).
        /// </summary>
        public Index1<LevelColorSlot> CellColor(int position)
        {
            var cellCoord = GetCellCoord(position);
            return LevelProgress.CellOpened.Get(cellCoord) ? LevelProgress.LevelData.Get(cellCoord) : LevelColorSlot.EmptyColor();
        }
    }
}
