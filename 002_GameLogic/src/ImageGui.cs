/*
 * Wraps the UI Image of a GameObject, obtained through GetOrAddComponent, and sets its sprite,
 * tint colour and fill amount.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameLogic
{
    /// <summary>
    /// A UI image.
    /// </summary>
    public class ImageGui : GameObjectGui
    {
        private readonly Image Image;

        public ImageGui(GameObject gameObject) : base(gameObject)
        {
            // Taken once here, so every setter acts on this same component.
            Image = GetOrAddComponent<Image>();
        }

        public void SetSprite(Sprite sprite)
        {
            Image.sprite = sprite;
        }

        public void SetColor(Color color)
        {
            Image.color = color;
        }

        public void SetFillAmount(float fillAmount)
        {
            // Unity applies fillAmount, from 0 to 1, only when the image type is Filled.
            Image.fillAmount = fillAmount;
        }
    }
}
