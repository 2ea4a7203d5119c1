/*
 * Converts between screen pixels and a virtual 2560x1706 layout. The scale fits the virtual canvas
 * by height when the screen is narrower than the default aspect (about 1.5006), and by width
 * otherwise. The real-to-virtual and virtual-to-real factors are reciprocals.
 */
using System;
using UnityEngine;

namespace GameLogic {
	public static class GuiHelper {
		public const int DefaultWidth = 2560;
		public const int DefaultHeight = 1706;

		public const float DefaultAspect = ((float)DefaultWidth / DefaultHeight);

		public static Vector2 Vector3ToRealPosition(this Vector3 position, Camera camera) {
			return camera.WorldToScreenPoint(position);
		}


		public static Vector2 RealPositionToVirtualPosition(this Vector2 position) {
			return position * GetRealToVirtualScaleFactor();
		}
		
		public static Vector2 VirtualPositionToRealPosition(this Vector2 position) {
			return position * GetVirtualToRealScaleFactor();
		}
		
		
		public static Vector2 GetMouseRealPosition() {
			return Input.mousePosition;
		}

		public static Vector2 GetMouseVirtualPosition() {
			throw new Exception();
		}

		public static float GetRealToVirtualScaleFactor(int width, int height) {
			var aspect = (float)width / height;
			// Example: 1920x1080 has aspect 1.778, which is at least the default, so the factor is
			// 2560/1920 ≈ 1.333. 1024x768 has aspect 1.333, which is below the default, so the
			// factor is 1706/768 ≈ 2.221.
			if (aspect < DefaultAspect) {
				return (float)DefaultHeight / height;
			}
			else {
				return (float)DefaultWidth / width;
			}
		}
		
		public static float GetRealToVirtualScaleFactor() {
			return GetRealToVirtualScaleFactor(Screen.width, Screen.height);
		}

		public static float GetVirtualToRealScaleFactor() {
			var aspect = (float)Screen.width / Screen.height;
			// This uses the same aspect test as GetRealToVirtualScaleFactor, so the two factors
			// always come from the same axis and multiply to 1.
			if (aspect < DefaultAspect) {
				return Screen.height / (float)DefaultHeight;
			}
			else {
				return Screen.width / (float)DefaultWidth;
			}
		}
	}
}
