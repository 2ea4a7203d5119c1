/*
 * Start settings for the swap puzzle, adding Iteration, the number of random swaps Puzzle1Progress
 * makes while shuffling.
 */
using DataBaseLib;
using Utils;

namespace GameLogic
{
    public class Puzzle1StartSettings : StartSettings
    {
        public readonly int Iteration;

        public Puzzle1StartSettings(int iteration, int row, int column, Index1<LevelSet> levelIndex)
            : base(row, column, PuzzleType.Puzzle1, levelIndex)
        {
            Iteration = iteration;
        }
    }
}
