/*
 * Holds the grid size, puzzle type and level index that every puzzle variant shares. The
 * constructor is protected, so instances come only from subclasses built for each puzzle type. Row
 * and Column decide the grid layout and how the texture is split into cells.
 */
using DataBaseLib;
using Utils;

namespace GameLogic
{
    public class StartSettings
    {
        public readonly Index1<LevelSet> LevelIndex;
        public readonly PuzzleType PuzzleType;
        public readonly int Row;
        public readonly int Column;

        protected StartSettings(int row, int column, PuzzleType puzzleType, Index1<LevelSet> levelIndex)
        {
            Row = row;
            Column = column;
            PuzzleType = puzzleType;
            LevelIndex = levelIndex;
        }
    }
}
