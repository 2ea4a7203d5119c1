/*
 * Animator parameters set through AnimatorHelper; Anim2Mixin sets Over as a bool and Click and
 * Show as triggers.
 */
namespace GameLogic
{
    public enum AnimationTriggerType
    {
        Click,
        Show,
        ShowInstantly,
        Hide,
        Over,
        Selected,
        IdleJimJim
    }
}
