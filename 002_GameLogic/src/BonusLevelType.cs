/*
 * The three values of the bonus level type, Level1 to Level3.
 */
namespace GameLogic
{
    public enum BonusLevelType
    {
        Level1,
        Level2,
        Level3
    }
}
