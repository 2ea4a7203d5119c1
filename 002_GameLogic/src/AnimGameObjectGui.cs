/*
 * Wraps a game object whose Animator is looked up once at construction and drives it by firing
 * named triggers. Show, Hide and ShowInstantly each set one trigger, and Play maps a trigger type
 * back onto those methods.
 */
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace GameLogic
{
    public class AnimGameObjectGui : GameObjectGui
    {
        private readonly Animator Animator;

        public AnimGameObjectGui(GameObject gameObject) : base(gameObject)
        {
            Animator = AnimatorHelper.GetAnimator(this);
        }

        public virtual void Show()
        {
            AnimatorHelper.SetTrigger(Animator, AnimationTriggerType.Show);
        }

        public void Hide()
        {
            AnimatorHelper.SetTrigger(Animator, AnimationTriggerType.Hide);
        }

        public void ShowInstantly()
        {
            AnimatorHelper.SetTrigger(Animator, AnimationTriggerType.ShowInstantly);
        }

        /// <summary>
        /// Only Show and ShowInstantly are dispatched, and any other value, Hide included, does
        /// nothing. Show goes through the virtual method, so subclass overrides also run.
        /// </summary>
        public void Play(AnimationTriggerType animationTriggerType)
        {
            switch (animationTriggerType)
            {
                case AnimationTriggerType.Show:
                    Show();
                    break;
                case AnimationTriggerType.ShowInstantly:
                    ShowInstantly();
                    break;
            }
        }
    }
}
