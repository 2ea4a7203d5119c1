/*
 * A page indicator dot that cross-fades between two child visuals. State1 shows when the page is
 * not current and State2 when it is; both fade out when the dot is disabled.
 */
using Utils;
using UnityEngine;

namespace GameLogic
{
    public class PageDotGui :  AnimButtonGui
    {
        /// <summary>
        /// Current changes at speed 2.0; Enable keeps the flag's default speed.
        /// </summary>
        private readonly MoveableBool Current = new MoveableBool(false);
        private readonly MoveableBool Enable = new MoveableBool(false);
        private readonly GameObjectGui State1;
        private readonly GameObjectGui State2;

        public PageDotGui(GameObject gameObject) : base(gameObject)
        {
            Current.SetSpeed(2.0f);
            State1 = new GameObjectGui(GetChild("State1"));
            State2 = new GameObjectGui(GetChild("State2"));
        }

        public override void OnUpdate(float elapse)
        {
            base.OnUpdate(elapse);

            Current.OnUpdate(elapse);
            Enable.OnUpdate(elapse);
            // Both alphas are scaled by Enable. With Current 0.25 and Enable 1, State1 gets 0.75
            // and State2 gets 0.25; with Enable 0, both are 0.
            State1.SetCanvasGroupAlpha((1.0f - Current.ValueFloat) * Enable.ValueFloat);
            State2.SetCanvasGroupAlpha((Current.ValueFloat) * Enable.ValueFloat);
        }

        /// <summary>
        /// skipProcess goes to both flags. Disabling the dot also makes it unclickable.
        /// </summary>
        public void SetCurrent(bool enable, bool current, bool skipProcess = false)
        {
            this.Enable.Set(enable, skipProcess);
            this.Current.Set(current, skipProcess);
            this.SetAvailable(enable);
            this.SetInteractable(enable);
        }
    }
}
