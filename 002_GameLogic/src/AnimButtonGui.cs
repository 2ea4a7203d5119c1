/*
 * Adds hover and click animation to a ButtonGui by passing its update and its click on to an
 * AnimMixin.
 */
using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// A button whose Animator shows hover and click.
    /// </summary>
    public class AnimButtonGui : ButtonGui
    {
        private readonly AnimMixin AnimMixin;

        public AnimButtonGui(GameObject gameObject) : base(gameObject)
        {
            AnimMixin = new AnimMixin(this);
        }

        public override void OnUpdate(float elapse)
        {
            // Runs first so that the mixin reads this frame's MouseOver rather than the last
            // frame's.
            base.OnUpdate(elapse);
            AnimMixin.OnUpdate(elapse);
        }

        protected override void OnClickVirt()
        {
            AnimMixin.OnClickVirt();
        }
    }
}
