using UnityEngine;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// The mosaic screen's shared look: how far the grid and its border are shown, the colours
    /// drawn from that and the selected colour, and whether the buttons may be used.
    /// </summary>
    public class MosaicEyeController
    {
        public readonly MoveableBool TotalVisible = new MoveableBool(false);
        public readonly MoveableBool BorderVisible = new MoveableBool(false);

        public VersionColor LineColorVersion;
        public VersionColor TotalVersionColor;
        public VersionColor BorderVersionColor;

        private Color Color = RenderHelper.WhiteColor(1);

        public float Visible { get; private set; }

        /// <summary>
        /// Only while the grid and its border are fully shown.
        /// </summary>
        public bool ButtonsAvailable { get; private set; }

        public void SetColor(Color color)
        {
            Color = color;
        }

        /// <summary>
        /// Called each frame before the grid is drawn.
        /// </summary>
        public void OnUpdate(float elapse)
        {
            TotalVisible.OnUpdate(elapse);
            BorderVisible.OnUpdate(elapse);

            Visible = TotalVisible.ValueFloat;
            TotalVersionColor.Set(RenderHelper.WhiteColor(Visible));
            BorderVersionColor.Set(RenderHelper.WhiteColor(Visible * BorderVisible.ValueFloat));
            LineColorVersion.Set(new Color(Color.r, Color.g, Color.b, Color.a * Visible));
            ButtonsAvailable = TotalVisible.IsOne() && BorderVisible.IsOne();
        }
    }
}
