/*
 * An enum of global constant kinds that declares no values.
 */
namespace DataBaseLib
{
    public enum GlobalConstantType
    {
    }
}
