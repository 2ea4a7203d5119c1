namespace Utils {
	/// <summary>
	/// An index into the set T, kept as the set's own value (a set starting at 1 has first index
	/// 1), so indices of different sets cannot be mixed.
	/// </summary>
	public struct Index1<T> : ICompare<Index1<T>> {
		public readonly int Value;

		public Index1(int value) {
			Value = value;
		}

		public Index1<T> Plus(int delta) {
			return new Index1<T>(Value + delta);
		}

		public CompareResult Compare(Index1<T> other) {
			return CompareHelper.CompareInt(Value, other.Value);
		}

		public static bool operator ==(Index1<T> index1, Index1<T> index2) {
			return index1.Value == index2.Value;
		}

		public static bool operator !=(Index1<T> index1, Index1<T> index2) {
			return index1.Value != index2.Value;
		}

		public override bool Equals(object obj) {
			return obj is Index1<T> && ((Index1<T>)obj).Value == Value;
		}

		public override int GetHashCode() {
			return Value;
		}

		/// <summary>
		/// The plain value, e.g. "3", as used in object names and saved files.
		/// </summary>
		public override string ToString() {
			return Value.ToString();
		}
	}
}
