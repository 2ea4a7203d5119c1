/*
 * Names three font kinds: two text sizes and one for numbers.
 */
namespace GameLogic
{
    public enum FontType
    {
        TextSmall,
        TextMedium,
        Number
    }
}
