/*
 * A button that combines AnimMixin animation with a hover tooltip. Each update runs the base
 * button, then the animation, then the tooltip. Clicks and bool animation triggers go to the
 * animation mixin. The tooltip can be a localized key or literal text.
 */
using DataBaseLib;
using Utils;

namespace GameLogic {
	public class TooltipAnimButtonGui : ButtonGui {
		readonly AnimMixin AnimMixin;
		readonly TooltipMixin TooltipMixin;

		public TooltipAnimButtonGui(LocalizedTextType tooltipText, IStateMachineShowTooltipPanel stateMachine, UnityEngine.GameObject gameObject) : base(gameObject) {
			AnimMixin = new AnimMixin(this);
			TooltipMixin = new TooltipMixin(tooltipText, stateMachine, this);
		}


		public override void OnUpdate(float elpase) {
			base.OnUpdate(elpase);
			AnimMixin.OnUpdate(elpase);
			TooltipMixin.OnUpdate(elpase);
		}
		
		public void ShowAnimation() {
			AnimMixin.ShowAnimation();
		}

		public void SetDrawOnTop(bool drawOnTop) {
			AnimMixin.SetDrawOnTop(drawOnTop);
		}

		/// <summary>
		/// The base OnClickVirt is not called. The animation mixin handles the click reaction.
		/// </summary>
		protected override void OnClickVirt() {
			AnimMixin.OnClickVirt();
		}
	
		public void SetTooltipText(LocalizedTextType tooltipText) {
			TooltipMixin.SetTooltipText(tooltipText);
		}
		
		/// <summary>
		/// Once literal text is set, TooltipMixin shows it in place of the localized key.
		/// </summary>
		public void SetTooltipText(string text) {
			TooltipMixin.SetTooltipText(text);
		}

		public void SetBoolTrigger(AnimationTriggerType triggerType, bool value) {
			AnimMixin.SetBoolTrigger(triggerType, value);
		}
	}
}
