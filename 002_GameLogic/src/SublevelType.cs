/*
 * The three kinds of sublevel: main, bonus and puzzle.
 */
namespace GameLogic
{
    public enum SublevelType
    {
        Main,
        Bonus,
        Puzzle
    }
}
