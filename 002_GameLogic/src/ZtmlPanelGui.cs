/*
 * A panel that fades its canvas group in or out and is active only while its fade value is
 * nonzero. SetVisible sets the target, and OnUpdate advances the fade. For subclasses, OnShow runs
 * whenever IsOneVersion reports becoming true.
 */
using UnityEngine;
using Utils;

namespace GameLogic
{
    public class ZtmlPanelGui : GameObjectGui
    {
        protected readonly MoveableBool VisibleValue = new MoveableBool(false);

        protected ZtmlPanelGui(GameObject gameObject) : base(gameObject)
        {
            // The fade speed is set here, and the object starts inactive until the first update
            // with a nonzero fade.
            VisibleValue.SetSpeed(3f);

            SetActive(false);
        }

        public static ZtmlPanelGui Find()
        {
            // Looks up the scene object named ZtmPanelGui, while Create instantiates the
            // Gui/ZtmPanelGui resource under the given canvas.
            var gameObject = RenderHelper.Find("ZtmPanelGui");
            return new ZtmlPanelGui(gameObject);
        }

        public static ZtmlPanelGui Create(GameObject canvas)
        {
            var gameObject = RenderHelper.CreateGameObject("Gui/ZtmPanelGui");
            var ztmlPanelGui = new ZtmlPanelGui(gameObject);
            ztmlPanelGui.SetParent(canvas);
            return ztmlPanelGui;
        }

        public void OnUpdate(float elapse)
        {
            VisibleValue.OnUpdate(elapse);

            SetCanvasGroupAlpha(VisibleValue.ValueFloat);

            // The object stays active while the fade is nonzero, so it remains visible for the
            // whole fade out and is deactivated only at zero.
            SetActive(VisibleValue.NoZero());

            if (VisibleValue.IsOneVersion.BecomeTrue())
            {
                OnShow();
            }
        }

        public void SetVisible(bool visible, bool skip = false)
        {
            VisibleValue.Set(visible, skip);
        }

        protected virtual void OnShow()
        {
        }
    }
}
