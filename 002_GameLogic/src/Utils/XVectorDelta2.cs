namespace Utils {
	/// <summary>
	/// A size or shift in the space TSpace.
	/// </summary>
	public struct XVectorDelta2<TSpace> {
		public readonly float X;
		public float Y;

		public XVectorDelta2(float x, float y) {
			X = x;
			Y = y;
		}

		public static XVectorDelta2<TSpace> operator /(XVectorDelta2<TSpace> delta, float divisor) {
			return new XVectorDelta2<TSpace>(delta.X / divisor, delta.Y / divisor);
		}
	}
}
