// Stand-in for the engine: a font asset and font styles.
namespace UnityEngine
{
    public sealed class Font : Object
    {
        internal Font()
        {
        }
    }

    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3
    }
}
