using System.Collections;
using System.Collections.Generic;

namespace Utils {
	/// <summary>
	/// A grid of Count1 rows by Count2 columns, each axis running from its start index; T is the
	/// set class itself. Enumerates its cells row by row.
	/// </summary>
	public abstract class SetInfo2<T> : IEnumerable<Index2<T>> where T : SetInfo2<T> {
		public readonly int Count1;
		public readonly int Count2;
		public readonly int StartIndex1;
		public readonly int StartIndex2;

		protected SetInfo2(int count1, int count2, int startIndex1 = 0, int startIndex2 = 0) {
			Count1 = count1;
			Count2 = count2;
			StartIndex1 = startIndex1;
			StartIndex2 = startIndex2;
		}

		public int RowCount {
			get {
				return Count1;
			}
		}

		public int ColumnCount {
			get {
				return Count2;
			}
		}

		public bool InRange(Index2<T> index) {
			return index.Value1 >= StartIndex1 && index.Value1 < StartIndex1 + Count1
				&& index.Value2 >= StartIndex2 && index.Value2 < StartIndex2 + Count2;
		}

		public IEnumerator<Index2<T>> GetEnumerator() {
			for (var i = 0; i < Count1; i++) {
				for (var j = 0; j < Count2; j++) {
					yield return new Index2<T>(StartIndex1 + i, StartIndex2 + j);
				}
			}
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
	}
}
