using UnityEngine;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// Drives a button's Animator: the "over" bool follows hover on an available button, a click
    /// and a show play their triggers.
    /// </summary>
    public class Anim2Mixin
    {
        protected readonly Animator Animator;
        private readonly ClickableGui ClickableGui;
        private VersionBool OverVersion;
        private bool DrawOnTop = true;

        public Anim2Mixin(ClickableGui clickableGui)
        {
            ClickableGui = clickableGui;
            Animator = AnimatorHelper.GetAnimator(clickableGui);
        }

        public void OnUpdate(float elapse)
        {
            OverVersion.Set(ClickableGui.GetOver() && ClickableGui.Available);
            if (OverVersion.Changed)
            {
                AnimatorHelper.SetBool(Animator, AnimationTriggerType.Over, OverVersion.CurrnetValue);
            }
            // Reorders only on the frame hover starts, as ScalableMixin does.
            if (DrawOnTop && OverVersion.BecomeTrue())
            {
                RenderHelper.DrawOnTop(ClickableGui.GameObject);
            }
        }

        public void OnClickVirt()
        {
            AnimatorHelper.SetTrigger(Animator, AnimationTriggerType.Click);
        }

        public void ShowAnimation()
        {
            AnimatorHelper.SetTrigger(Animator, AnimationTriggerType.Show);
        }

        public void SetDrawOnTop(bool drawOnTop)
        {
            DrawOnTop = drawOnTop;
        }
    }
}
