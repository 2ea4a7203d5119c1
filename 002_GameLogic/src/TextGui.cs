/*
 * Wraps a Unity UI Text component. It exposes the preferred size and writes text and color through
 * version trackers, so the component changes only when the value differs from the last one set.
 */
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace GameLogic {
	public class TextGui : GameObjectGui {
		readonly Text TextComponent;
		VersionValue<string> TextVersion = new VersionValue<string>();
		VersionColor ColorVersion = new VersionColor();

		public TextGui(GameObject gameObject) : base(gameObject) {

			TextComponent = gameObject.GetComponent<Text>();
		}


		/// <summary>
		/// Preferred sizes depend on the current text, so read them after SetText.
		/// </summary>
		public float Height {
			get {
				return TextComponent.preferredHeight;
			}
		}

		public float Width {
			get {
				return TextComponent.preferredWidth;
			}
		}

		public void SetText(string text) {
			TextVersion.Set(text);
			if (TextVersion.Changed) {
				TextComponent.text = text;
			}
		}

		public void SetFondStyle(FontStyle fontStyle) {
			TextComponent.fontStyle = fontStyle;
		}

		/// <summary>
		/// Compares against the last value set through this method, not the component's current
		/// color.
		/// </summary>
		public void SetColor(Color color) {

			ColorVersion.Set(color);
			if (ColorVersion.Changed) {
				TextComponent.color = color;
			}
		}


		public Color GetColor() {
			return TextComponent.color;
		}


		public float GetPreferredWidth() {
			return TextComponent.preferredWidth;
		}

	}
}
