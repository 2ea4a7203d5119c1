/*
 * Lists two kinds of position modificator, Wave and Impact.
 */
namespace GameLogic
{
    public enum PositionModificatorType
    {
        Wave,
        Impact
    }
}
