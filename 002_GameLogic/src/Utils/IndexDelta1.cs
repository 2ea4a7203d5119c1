namespace Utils {
	/// <summary>
	/// A step between two indices of the set T.
	/// </summary>
	public struct IndexDelta1<T> {
		public readonly int Value;

		public IndexDelta1(int value) {
			Value = value;
		}
	}
}
