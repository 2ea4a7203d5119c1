using GameLogic;
using UnityEngine;

namespace Utils {
	/// <summary>
	/// The real screen and the virtual GUI space, set by Init for the screen size in use. A
	/// virtual unit is the real pixel times GuiHelper's real-to-virtual factor, so a 1280 x 720
	/// screen is 2560 x 1440 virtual units.
	/// </summary>
	public static class LinearSpaceHelper {
		public static VirtualScreenSpace VirtualScreenSpace { get; private set; }
		public static LinearBijection2<RealScreenSpace, VirtualScreenSpace> RealToVirtualMap { get; private set; }

		public static void Init(int width, int height) {
			var factor = GuiHelper.GetRealToVirtualScaleFactor(width, height);
			VirtualScreenSpace = new VirtualScreenSpace(width * factor, height * factor);
			RealToVirtualMap = new LinearBijection2<RealScreenSpace, VirtualScreenSpace>(
				new LinearBijectionSimple(0, width, 0, width * factor),
				new LinearBijectionSimple(0, height, 0, height * factor));
		}

		public static XVector2<RealScreenSpace> GetMouseRealPosition() {
			var position = Input.mousePosition;
			return new XVector2<RealScreenSpace>(position.x, position.y);
		}

		/// <summary>
		/// The sprite's own size: one texture pixel per virtual unit.
		/// </summary>
		public static XVectorDelta2<VirtualScreenSpace> GetSize(Sprite sprite) {
			return new XVectorDelta2<VirtualScreenSpace>(sprite.rect.width, sprite.rect.height);
		}
	}
}
