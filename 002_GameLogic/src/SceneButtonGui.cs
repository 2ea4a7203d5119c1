/*
 * A button for a scene object rather than a UI element. Each frame it projects the object's two
 * world corners to the screen with the main camera and tests the mouse against that rectangle. A
 * hit on an active button claims focus in the shared FocusManager, and the button counts as
 * hovered only while it holds focus. Clicks are not detected here; FireClick runs the stored
 * action.
 */
using UnityEngine;
using UnityEngine.Events;
using Utils;

namespace GameLogic {
	public class SceneButtonGui : ClickableGui {
		readonly FocusManager FocusManager;
		UnityAction OnClickAction;
		bool Interactable = true;
		Vector2 Coner1ScreenPosition;
		Vector2 Coner2ScreenPosition;
		protected bool MouseOver;

		public SceneButtonGui(FocusManager focusManager, GameObject gameObject) : base(gameObject) {
			FocusManager = focusManager;
			RefreshData();
		}

		public override void OnUpdate(float elapse) {
			base.OnUpdate(elapse);

			RefreshData();
			var mousePosition = Input.mousePosition;
			// The comparisons are strict, so a mouse exactly on an edge counts as outside. The
			// test can pass only when corner 1 projects below and to the left of corner 2.
			var contains = mousePosition.x > Coner1ScreenPosition.x && mousePosition.x < Coner2ScreenPosition.x &&
				mousePosition.y > Coner1ScreenPosition.y && mousePosition.y < Coner2ScreenPosition.y;
			if (contains && ActiveVersion.CurrnetValue) {
				FocusManager.SetFocused(this);
			}
			// Hover is read from the FocusManager, so leaving the rectangle does not by itself
			// clear MouseOver.
			MouseOver = FocusManager.IsFocused(this);
		}

		void RefreshData() {
			var coner1 = GetWorldConer1();
			var coner2 = GetWorldConer2();
			Coner1ScreenPosition = Camera.main.WorldToScreenPoint(coner1);
			Coner2ScreenPosition = Camera.main.WorldToScreenPoint(coner2);
		}


		protected override void AddListener(UnityAction action) {
			// Only one action is kept, so a later call replaces the earlier one.
			OnClickAction = action;
		}

		public override void SetInteractable(bool interactable) {
			Interactable = interactable;
		}
		
		public override bool GetInteractable() {
			return Interactable;
		}

		public override bool GetOver() {
			return MouseOver;
		}

		public void FireClick() {
			OnClickAction?.Invoke();
		}

	}
}
