/*
 * Eleven kinds of bonus, stored in the tables as integer values.
 */
namespace DataBaseLib
{
    public enum BonusType
    {
        Life,
        Money,
        Eye,
        Fill,
        Blast,
        Area,
        OpenCell,
        OpenRow,
        OpenColumn,
        OpenArea,
        CheckErrors
    }
}
