/*
 * Five puzzle kinds; MemoryPuzzle is another name for Puzzle2 and shares its value.
 */
namespace DataBaseLib
{
    public enum PuzzleType
    {
        Puzzle1,
        Puzzle2,
        Puzzle3,
        Puzzle4,
        Puzzle5,

        MemoryPuzzle = Puzzle2
    }
}
