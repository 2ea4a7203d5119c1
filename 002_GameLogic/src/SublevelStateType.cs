/*
 * The two states a sublevel can be in: locked or unlocked.
 */
namespace GameLogic
{
    public enum SublevelStateType
    {
        Locked,
        Unlocked
    }
}
