namespace Utils {
	/// <summary>
	/// A point of the space TSpace (screen pixels, virtual screen units ...); the type keeps
	/// points of different spaces apart.
	/// </summary>
	public struct XVector2<TSpace> {
		public readonly float X;
		public readonly float Y;

		public XVector2(float x, float y) {
			X = x;
			Y = y;
		}

		public static XVector2<TSpace> operator +(XVector2<TSpace> point, XVectorDelta2<TSpace> delta) {
			return new XVector2<TSpace>(point.X + delta.X, point.Y + delta.Y);
		}

		public static XVector2<TSpace> operator -(XVector2<TSpace> point, XVectorDelta2<TSpace> delta) {
			return new XVector2<TSpace>(point.X - delta.X, point.Y - delta.Y);
		}
	}
}
