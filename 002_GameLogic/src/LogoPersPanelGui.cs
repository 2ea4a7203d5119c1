/*
 * Controls the logo and character artwork of the menu: three scene objects, each with an Animator
 * that receives the same trigger, plus a fade of this object's canvas group. SetVisible only sets
 * the fade target, so OnUpdate must run each frame to move it and apply the alpha.
 */
using UnityEngine;
using Utils;

namespace GameLogic
{
    public class LogoPersPanelGui : GameObjectGui
    {
        private readonly GameObjectGui PersPanel;
        private readonly Animator PersPanelAnimator;
        
        private readonly GameObjectGui LogoPanel;
        private readonly Animator LogoPanelAnimator;
        
        private readonly GameObjectGui LogoText;
        private readonly Animator LogoTextAnimator;
        
        private readonly MoveableBool Visible = new MoveableBool(false);

        /// <summary>
        /// Finds the three objects with RenderHelper.Find, not as children, so they need not sit
        /// under this object. The fade speed of 5 is faster than the help panel's 3.
        /// </summary>
        public LogoPersPanelGui(GameObject gameObject) : base(gameObject)
        {
            PersPanel = new GameObjectGui(RenderHelper.Find("PersPanel"));
            PersPanelAnimator = PersPanel.GameObject.GetComponentRelyable<Animator>();
            
            LogoPanel = new GameObjectGui(RenderHelper.Find("LogoPanel"));
            LogoPanelAnimator = LogoPanel.GameObject.GetComponentRelyable<Animator>();;
            
            LogoText = new GameObjectGui(RenderHelper.Find("LogoText"));
            LogoTextAnimator = LogoText.GameObject.GetComponentRelyable<Animator>();;
            Visible.SetSpeed(5);
        }
        
        public static LogoPersPanelGui Find()
        {
            var gameObject = RenderHelper.Find("LogoPersPanelGui");
            return new LogoPersPanelGui(gameObject);
        }

        /// <summary>
        /// Sends one trigger to all three animators so they play the same transition together.
        /// </summary>
        public void SetTrigger(AnimationTriggerType type)
        {
            AnimatorHelper.SetTrigger(PersPanelAnimator, type);
            AnimatorHelper.SetTrigger(LogoPanelAnimator, type);
            AnimatorHelper.SetTrigger(LogoTextAnimator, type);
        }

        public void OnUpdate(float elapse)
        {
            Visible.OnUpdate(elapse);
            SetCanvasGroupAlpha(Visible.ValueFloat);
        }

        public void SetVisible(bool visible)
        {
            Visible.Set(visible);
        }
    }
}
