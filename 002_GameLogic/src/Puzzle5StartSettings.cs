using DataBaseLib;
using Utils;

namespace GameLogic
{
    public class Puzzle5StartSettings : StartSettings
    {
        /// <summary>
        /// Random row and column shifts made to mix the board.
        /// </summary>
        public readonly int Iteration;

        public Puzzle5StartSettings(int iteration, int row, int column, Index1<LevelSet> levelIndex)
            : base(row, column, PuzzleType.Puzzle5, levelIndex)
        {
            Iteration = iteration;
        }
    }
}
