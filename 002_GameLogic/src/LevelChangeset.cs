using Utils;

namespace GameLogic
{
    /// <summary>
    /// One change of one cell of the progress: the cell opened or closed, or a dot or a mistake
    /// mark set or removed in one colour. SetColor opens the cell in its own colour from the level
    /// data, so it carries no colour.
    /// </summary>
    public class LevelChangeset
    {
        public enum ChangeType
        {
            SetColor,
            RemoveColor,
            SetDot,
            RemoveDot,
            SetMistake
        }

        public readonly ChangeType Type;
        public readonly Index2<LevelGrid> CellCoord;
        public readonly Index1<LevelColorSlot> ColorIndex;

        private LevelChangeset(ChangeType type, Index2<LevelGrid> cellCoord, Index1<LevelColorSlot> colorIndex)
        {
            Type = type;
            CellCoord = cellCoord;
            ColorIndex = colorIndex;
        }

        public static LevelChangeset SetColor(Index2<LevelGrid> cellCoord)
        {
            return new LevelChangeset(ChangeType.SetColor, cellCoord, LevelColorSlot.EmptyColor());
        }

        public static LevelChangeset RemoveColor(Index2<LevelGrid> cellCoord)
        {
            return new LevelChangeset(ChangeType.RemoveColor, cellCoord, LevelColorSlot.EmptyColor());
        }

        public static LevelChangeset SetDot(Index2<LevelGrid> cellCoord, Index1<LevelColorSlot> colorIndex)
        {
            return new LevelChangeset(ChangeType.SetDot, cellCoord, colorIndex);
        }

        public static LevelChangeset RemoveDot(Index2<LevelGrid> cellCoord, Index1<LevelColorSlot> colorIndex)
        {
            return new LevelChangeset(ChangeType.RemoveDot, cellCoord, colorIndex);
        }

        /// <summary>
        /// A wrong mark: a dot on a cell of this colour.
        /// </summary>
        public static LevelChangeset SetMistake(Index2<LevelGrid> cellCoord, Index1<LevelColorSlot> colorIndex)
        {
            return new LevelChangeset(ChangeType.SetMistake, cellCoord, colorIndex);
        }
    }
}
