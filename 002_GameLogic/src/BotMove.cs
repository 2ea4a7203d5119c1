using Utils;

namespace GameLogic
{
    /// <summary>
    /// One deduced cell: the colour to select, the click mode to use and the cell to click.
    /// </summary>
    public class BotMove
    {
        public readonly Index2<LevelGrid> CellCoord;
        public readonly Index1<LevelColorSlot> ColorIndex;
        public readonly ClickMode ClickMode;

        public BotMove(Index2<LevelGrid> cellCoord, Index1<LevelColorSlot> colorIndex, ClickMode clickMode)
        {
            CellCoord = cellCoord;
            ColorIndex = colorIndex;
            ClickMode = clickMode;
        }
    }
}
