namespace Utils {
	/// <summary>
	/// A step between two cells of the two-part set T: Value1 rows, Value2 columns.
	/// </summary>
	public struct IndexDelta2<T> {
		public readonly int Value1;
		public readonly int Value2;

		public IndexDelta2(int value1, int value2) {
			Value1 = value1;
			Value2 = value2;
		}
	}
}
