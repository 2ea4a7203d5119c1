/*
 * An enum of item kinds that declares no values.
 */
namespace DataBaseLib
{
    public enum ItemType
    {
    }
}
