/*
 * A plain button with a hover tooltip built from literal text. OnUpdate runs the base update and
 * then the tooltip timer. The tooltip can later be switched to literal or localized text.
 */
using DataBaseLib;

namespace GameLogic {
	public class TooltipButtonGui : ButtonGui {
		readonly TooltipMixin TooltipMixin;

		public TooltipButtonGui(string text, IStateMachineShowTooltipPanel stateMachine , UnityEngine.GameObject gameObject) : base(gameObject) {
			TooltipMixin = new TooltipMixin(text, stateMachine, this);
		}


		public override void OnUpdate(float elpase) {
			base.OnUpdate(elpase);
			TooltipMixin.OnUpdate(elpase);
		}
		
		public void SetTooltipText(string text) {
			TooltipMixin.SetTooltipText(text);
		}

		public void SetTooltipText(LocalizedTextType tooltipText) {
			TooltipMixin.SetTooltipText(tooltipText);
		}
	}
}
