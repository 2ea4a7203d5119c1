namespace GameLogic
{
    /// <summary>
    /// Anim2Mixin that can also set the Animator's bool parameters.
    /// </summary>
    public class AnimMixin : Anim2Mixin
    {
        public AnimMixin(ClickableGui clickableGui) : base(clickableGui)
        {
        }

        public void SetBoolTrigger(AnimationTriggerType triggerType, bool value)
        {
            AnimatorHelper.SetBool(Animator, triggerType, value);
        }
    }
}
