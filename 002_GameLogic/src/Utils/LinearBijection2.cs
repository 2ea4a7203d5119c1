namespace Utils {
	/// <summary>
	/// A linear one-to-one map between the points of two spaces, each axis on its own.
	/// </summary>
	public class LinearBijection2<TSpace1, TSpace2> {
		readonly LinearBijectionSimple BijectionX;
		readonly LinearBijectionSimple BijectionY;

		public LinearBijection2(LinearBijectionSimple bijectionX, LinearBijectionSimple bijectionY) {
			BijectionX = bijectionX;
			BijectionY = bijectionY;
		}

		public XVector2<TSpace2> Map(XVector2<TSpace1> point) {
			return new XVector2<TSpace2>(BijectionX.MapToSpace2(point.X), BijectionY.MapToSpace2(point.Y));
		}

		public XVector2<TSpace1> BackMap(XVector2<TSpace2> point) {
			return new XVector2<TSpace1>(BijectionX.MapToSpace1(point.X), BijectionY.MapToSpace1(point.Y));
		}
	}
}
