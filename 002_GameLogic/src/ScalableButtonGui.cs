/*
 * A button that grows while hovered. Each frame it runs the base button update first, then
 * ScalableMixin's scaling.
 */
using UnityEngine;
using UnityEngine.Events;
using Utils;
using UnityEngine.EventSystems;

namespace GameLogic {
	public class ScalableButtonGui : ButtonGui {
		readonly ScalableMixin ScalableMixin;

		public ScalableButtonGui(GameObject gameObject) : base(gameObject) {
			ScalableMixin = new ScalableMixin(this);
		}

		public override void OnUpdate(float elapse) {
			base.OnUpdate(elapse);
			ScalableMixin.OnUpdate(elapse);
		}
	}
}
