/*
 * Wraps the mosaic GUI canvas. Because the constructor is private, instances come only from
 * Create, which instantiates the prefab, or from Find, which looks up an existing object by the
 * default name or a given one.
 */
using UnityEngine;

namespace GameLogic
{
    public class MosaicCanvas : Canvas
    {
        private MosaicCanvas(GameObject gameObject) : base(gameObject)
        {

        }

        public static MosaicCanvas Create()
        {
            var gameObject = RenderHelper.CreateGameObject("Gui/MosaicCanvasPref");
            return new MosaicCanvas(gameObject);
        }

        public static MosaicCanvas Find()
        {
            var gameObject = RenderHelper.Find("MosaicCanvasPref");
            return new MosaicCanvas(gameObject);
        }

        public static MosaicCanvas Find(string name)
        {
            var gameObject = RenderHelper.Find(name);
            return new MosaicCanvas(gameObject);
        }

        public void SetRealSize()
        {
            var scaleFactor = GuiHelper.GetRealToVirtualScaleFactor();
            var rect = GameObject.GetComponent<RectTransform>();
            // Sizes the canvas to the screen size times the real-to-virtual factor: a
            // 1080-pixel-wide screen with factor 0.5 gives a width of 540.
            rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Screen.width * scaleFactor);
            rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Screen.height * scaleFactor);
        }
    }
}
