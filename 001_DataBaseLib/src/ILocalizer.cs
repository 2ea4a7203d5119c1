/*
 * Gives the shown text for a LocalizedTextType, as the implementation translates it.
 */
namespace DataBaseLib
{
    public interface ILocalizer
    {
        string GetLocalizedText(LocalizedTextType type);
    }
}
