/*
 * Sets the font and size of the Text on its own game object when the component starts, choosing
 * the font from the current language and the configured FontType.
 */
using DataBaseLib;
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace GameLogic
{
    public class FontControllerMono : MonoBehaviour
    {
        public FontType FontType;
        public int Size;

        void Start()
        {
            Text text = RenderHelper.GetComponentRelyable<Text>(gameObject);
            text.font = LoadFont();
            text.fontSize = Size;
        }

        private Font LoadFont()
        {
            var language = MainMono.GetLanguage();
            // For Chinese and Japanese the built-in font is returned whatever FontType says, so
            // the three loaded fonts apply only to other languages.
            if (language == Language.Chinese || language == Language.Japanese)
            {
                return Resources.GetBuiltinResource<Font>("Arial.ttf");
            }

            switch (FontType)
            {
                case FontType.TextSmall:
                    return RenderHelper.LoadFont("Font/Lato-BlackItalic-small");
                case FontType.TextMedium:
                    return RenderHelper.LoadFont("Font/Lato-BlackItalic-medium");
                case FontType.Number:
                    return RenderHelper.LoadFont("Font/Lato-Black-numbers");
            }
            throw new ImpossibleCaseException();
        }
    }
}
