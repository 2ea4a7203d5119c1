/*
 * A button that combines Anim2Mixin animation with a hover tooltip. The update runs the base
 * button, then the animation, then the tooltip. Clicks are handled by the animation mixin.
 */
namespace GameLogic {
	public class TooltipAnim2ButtonGui : ButtonGui {
		readonly Anim2Mixin AnimMixin;
		readonly TooltipMixin TooltipMixin;

		public TooltipAnim2ButtonGui(DataBaseLib.LocalizedTextType tooltipText, IStateMachineShowTooltipPanel stateMachine, UnityEngine.GameObject gameObject) : base(gameObject) {
			AnimMixin = new Anim2Mixin(this);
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
		/// The base OnClickVirt is not called. The animation mixin's click reaction is the only
		/// click behaviour here.
		/// </summary>
		protected override void OnClickVirt() {
			AnimMixin.OnClickVirt();
		}

		public void SetTooltipText(DataBaseLib.LocalizedTextType tooltipText) {
			TooltipMixin.SetTooltipText(tooltipText);
		}
	}
}
