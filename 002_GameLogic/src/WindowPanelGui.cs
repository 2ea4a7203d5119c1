using UnityEngine;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// A window that fades in and out, active only while it is not fully transparent.
    /// </summary>
    public class WindowPanelGui : GameObjectGui
    {
        protected readonly MoveableBool VisibleValue = new MoveableBool(false);
        private readonly Vector2 StartPosition;

        public WindowPanelGui(GameObject gameObject) : base(gameObject)
        {
            VisibleValue.SetSpeed(RenderHelper.WindowShowSpeed);
            StartPosition = GetVirtualPosition();
        }

        public void SetVisible(bool visible)
        {
            VisibleValue.Set(visible);
        }

        public virtual void OnUpdate(float elapse)
        {
            VisibleValue.OnUpdate(elapse);
            SetCanvasGroupAlpha(VisibleValue.ValueFloat);
            SetActive(VisibleValue.NoZero());
            SetVirtualPosition(GetPosition(StartPosition, VisibleValue.ValueFloat));
        }

        /// <summary>
        /// Where the window stands at this visibility; it does not move unless a subclass says so.
        /// </summary>
        protected virtual Vector2 GetPosition(Vector2 startPosition, float visible)
        {
            return startPosition;
        }

        /// <summary>
        /// Hidden and fully faded out.
        /// </summary>
        public bool Hidden()
        {
            return !VisibleValue.ValueBool && VisibleValue.IsZero();
        }
    }
}
