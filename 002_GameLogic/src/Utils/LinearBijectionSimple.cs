namespace Utils {
	/// <summary>
	/// A linear one-to-one map between the range from1..to1 of space 1 and from2..to2 of
	/// space 2; values outside the ranges map along the same line.
	/// </summary>
	public class LinearBijectionSimple {
		readonly float From1;
		readonly float To1;
		readonly float From2;
		readonly float To2;

		public LinearBijectionSimple(float from1, float to1, float from2, float to2) {
			From1 = from1;
			To1 = to1;
			From2 = from2;
			To2 = to2;
		}

		/// <summary>
		/// A value of space 1 in space 2.
		/// </summary>
		public float MapToSpace2(float value1) {
			return From2 + (value1 - From1) * (To2 - From2) / (To1 - From1);
		}

		/// <summary>
		/// A value of space 2 in space 1.
		/// </summary>
		public float MapToSpace1(float value2) {
			return From1 + (value2 - From2) * (To1 - From1) / (To2 - From2);
		}
	}
}
