using System;

namespace Utils {
	/// <summary>
	/// A cell of the two-part set T: Value1 is the row, Value2 the column, each kept as the set's
	/// own value.
	/// </summary>
	public struct Index2<T> : ICompare<Index2<T>> {
		public int Value1 { get; set; }
		public int Value2 { get; set; }

		public Index2(int value1, int value2) {
			Value1 = value1;
			Value2 = value2;
		}

		public int Row {
			get {
				return Value1;
			}
		}

		public int Column {
			get {
				return Value2;
			}
		}

		public Index2<T> Plus(IndexDelta2<T> delta) {
			return new Index2<T>(Value1 + delta.Value1, Value2 + delta.Value2);
		}

		/// <summary>
		/// True for the four side neighbours only: one step along one axis.
		/// </summary>
		public bool IsNear(Index2<T> other) {
			return Math.Abs(Value1 - other.Value1) + Math.Abs(Value2 - other.Value2) == 1;
		}

		public bool IsEqual(Index2<T> other) {
			return Value1 == other.Value1 && Value2 == other.Value2;
		}

		public bool NotEqual(Index2<T> other) {
			return !IsEqual(other);
		}

		/// <summary>
		/// The same row and column as an index of another set.
		/// </summary>
		public Index2<T2> ToOtherIndex<T2>() {
			return new Index2<T2>(Value1, Value2);
		}

		/// <summary>
		/// Row first, then column.
		/// </summary>
		public CompareResult Compare(Index2<T> other) {
			var result = CompareHelper.CompareInt(Value1, other.Value1);
			if (result != CompareResult.Equal) {
				return result;
			}
			return CompareHelper.CompareInt(Value2, other.Value2);
		}

		public static bool operator ==(Index2<T> index1, Index2<T> index2) {
			return index1.IsEqual(index2);
		}

		public static bool operator !=(Index2<T> index1, Index2<T> index2) {
			return !index1.IsEqual(index2);
		}

		public override bool Equals(object obj) {
			return obj is Index2<T> && IsEqual((Index2<T>)obj);
		}

		public override int GetHashCode() {
			return HashCode.Combine(Value1, Value2);
		}
	}
}
