/*
 * A tooltip panel that fades in and out and sizes itself to its text. Show puts the text in an
 * oversized text box, stores the screen anchor and restarts the fade from zero. The next OnUpdate
 * measures the text and sizes the panel. It then centres the panel horizontally with its bottom
 * edge at the anchor's height, shifted so the anchor stays within its width and its top stays
 * below the screen edge. Any press of the left mouse button starts the fade out.
 */
using UnityEngine;
using Utils;

namespace GameLogic
{
    public class TooltipPanelGui : GameObjectGui
    {
        public const int Height = 250;
        public const int OffsetX = 50;
        public const int OffsetY = 50;

        public float Width = 1000;

        /// <summary>
        /// Fade value from 0 to 1 that drives the canvas group alpha.
        /// </summary>
        private readonly MoveableBool Visible = new MoveableBool(false);

        private readonly TextGui Text;

        /// <summary>
        /// Set by Show so that layout runs on the next update, after the new text has been applied.
        /// </summary>
        private bool NeedRefreshSize;

        private XVector2<RealScreenSpace> Position;

        public TooltipPanelGui(GameObject gameObject) : base(gameObject)
        {
            Text = new TextGui(GetChild("Text"));

            Visible.SetSpeed(5f);
        }

        public static TooltipPanelGui Create(GameObject parent)
        {
            var gameObject = RenderHelper.CreateGameObject("Gui/TooltipPanelGui");
            var tooltipPanelGui = new TooltipPanelGui(gameObject);
            tooltipPanelGui.SetParent(parent);
            return tooltipPanelGui;
        }

        public void OnUpdate(float elapse)
        {
            Visible.OnUpdate(elapse);
            SetCanvasGroupAlpha(Visible.ValueFloat);

            if (NeedRefreshSize)
            {
                NeedRefreshSize = false;

                RefreshSize();
            }

            if (Input.GetMouseButtonDown(0))
            {
                Hide();
            }
        }

        public bool Hidden()
        {
            return Visible.IsZero();
        }

        public void Hide()
        {
            Visible.Set(false);
        }

        public void Show(string text, XVector2<RealScreenSpace> position)
        {
            // Enlarges the text box to 10000 by 10000 before setting the text, whose preferred
            // width RefreshSize measures later.
            Text.SetSize(new XVectorDelta2<VirtualScreenSpace>(10000, 10000));
            Text.SetText(text);

            Position = position;
            NeedRefreshSize = true;

            // Snaps the fade to hidden and then aims it at visible, so each Show fades in from
            // zero even if the panel was already showing.
            Visible.Set(false, true);
            Visible.Set(true);

            SetCanvasGroupAlpha(0);
        }

        private void RefreshSize()
        {
            // Adds 200 virtual units of padding to the measured text width, while the height stays
            // at 250.
            Width = Text.GetPreferredWidth() + 200;


            var size = new XVectorDelta2<VirtualScreenSpace>(Width, Height);

            SetSize(size);

            var anchor = LinearSpaceHelper.RealToVirtualMap.Map(Position);

            var center = new XVector2<VirtualScreenSpace>(LinearSpaceHelper.VirtualScreenSpace.Width / 2, anchor.Y + Height / 2);

            var bottomLeft = center - size / 2;
            var topRight = center + size / 2;

            // If the left edge lies right of the anchor, the panel shifts left by the gap. If the
            // right edge lies left of the anchor, it shifts right, since minDelta is negative
            // there. With a virtual width of 1920 and a panel width of 1000, the centre is 960 and
            // the left edge 460, so an anchor at x 300 moves the centre to 800.
            if (bottomLeft.X > anchor.X)
            {
                var minDelta = bottomLeft.X - anchor.X;
                center += new XVectorDelta2<VirtualScreenSpace>(-minDelta, 0f);
            }

            if (topRight.X < anchor.X)
            {
                var minDelta = topRight.X - anchor.X;
                center += new XVectorDelta2<VirtualScreenSpace>(-minDelta, 0f);
            }

            // Pulls the panel down so its top is no closer than OffsetY to the top of the virtual
            // screen.
            if (topRight.Y > LinearSpaceHelper.VirtualScreenSpace.Height - OffsetY)
            {
                var minDelta = topRight.Y - (LinearSpaceHelper.VirtualScreenSpace.Height - OffsetY);
                center += new XVectorDelta2<VirtualScreenSpace>(0f, -minDelta);
            }

            Visible.Set(true);


            // The final centre is mapped back to real screen space and stored, so Position now
            // holds the panel centre rather than the anchor.
            Position = LinearSpaceHelper.RealToVirtualMap.BackMap(center);
            SetPosition(Position);
        }

    }
}
