/*
 * A selectable radio option with a text label set once in the constructor. Its dot's alpha follows
 * a selection flag that moves at speed 3 and is adjusted while the pointer is over the button.
 */
using UnityEngine;
using UnityEngine.Events;
using Utils;

namespace GameLogic
{
    public class RadioButtonGui : ButtonGui
    {
        private readonly GameObjectGui DotFrame;
        private readonly GameObjectGui DotIcon;
        private readonly TextGui Text;
        private readonly MoveableBool DotVisible = new MoveableBool(false);

        public RadioButtonGui(GameObject gameObject, string text) : base(gameObject)
        {
            DotFrame = new GameObjectGui(GetChild("DotFrame"));
            DotIcon = new ImageGui(DotFrame.GetChild("DotIcon"));
            Text = new TextGui(GetChild("Text"));
            Text.SetText(text);
            DotVisible.SetSpeed(3.0f);
        }

        public override void OnUpdate(float elpase)
        {
            base.OnUpdate(elpase);

            DotVisible.OnUpdate(elpase);
            DotIcon.SetCanvasGroupAlpha(GetAlpha());
        }

        /// <summary>
        /// Maps the flag's value through Helper.Interpolate, using the range 0.5 to 1.0 while
        /// hovered and 0.0 to 1.0 otherwise.
        /// </summary>
        private float GetAlpha()
        {
            if (GetOver())
            {
                return Helper.Interpolate(DotVisible.ValueFloat, 0.5f, 1.0f);
            }
            else
            {
                return Helper.Interpolate(DotVisible.ValueFloat, 0.0f, 1.0f);
            }
        }

        /// <summary>
        /// The base selection runs first, then the dot's target follows it; the fade itself happens
        /// in OnUpdate.
        /// </summary>
        public override void SetSelected(bool selected)
        {
            base.SetSelected(selected);

            DotVisible.Set(selected);
        }
    }
}
