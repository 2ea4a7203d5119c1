/*
 * Scales a clickable element smoothly between 1 and MaxScale while it is hovered and available. On
 * the frame hover begins it can also bring the element to the front of drawing. The owner must
 * call OnUpdate every frame.
 */
using Utils;
using UnityEngine;
using UnityEngine.Events;

namespace GameLogic {
	public class ScalableMixin {
		readonly ClickableGui ClickableGui;
		const float MaxScale = 1.2f;
		UnityAction ActionOk;
		UnityAction ActionFail;
		VersionBool MouseOverVersion = new VersionBool();
		readonly MoveableBool Scale = new MoveableBool(false);
		bool DrawOnTop = true;
		
		public ScalableMixin(ClickableGui clickableGui) {
			ClickableGui = clickableGui;
			Scale.SetSpeed(10f, 10f);
		}

		public void OnUpdate(float elapse) {
			// An unavailable button does not grow even when hovered, but the bring-to-front step
			// below still runs because it checks hover only.
			Scale.Set(ClickableGui.GetOver() && ClickableGui.Available);
			Scale.OnUpdate(elapse);
			// Maps the fade value from 0..1 onto a scale between 1 and 1.2.
			var scale = Helper.Interpolate(Scale.ValueFloat, 1f, MaxScale);
			ClickableGui.SetScale(scale, scale);

			MouseOverVersion.Set(ClickableGui.GetOver());
			if (DrawOnTop && MouseOverVersion.BecomeTrue()) {
				RenderHelper.DrawOnTop(ClickableGui.GameObject);
			}
		}

		public void SetDrawOnTop(bool drawOnTop) {
			DrawOnTop = drawOnTop;
		}
	}
}
