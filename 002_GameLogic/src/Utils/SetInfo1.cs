using System.Collections;
using System.Collections.Generic;

namespace Utils {
	/// <summary>
	/// A set of Count indices running from StartIndex; T is the set class itself, so each set
	/// has its own index type. Enumerates its indices in order.
	/// </summary>
	public abstract class SetInfo1<T> : IEnumerable<Index1<T>> where T : SetInfo1<T> {
		public readonly int Count;
		public readonly int StartIndex;

		protected SetInfo1(int count, int startIndex) {
			Count = count;
			StartIndex = startIndex;
		}

		public Index1<T> MinIndex {
			get {
				return new Index1<T>(StartIndex);
			}
		}

		public Index1<T> MaxIndex {
			get {
				return new Index1<T>(StartIndex + Count - 1);
			}
		}

		/// <summary>
		/// The position of the index counted from 0, e.g. index 5 of a set starting at 1 gives 4.
		/// </summary>
		public int GetInternalIndex(Index1<T> index) {
			return index.Value - StartIndex;
		}

		/// <summary>
		/// Wraps the index into the set, so one step past MaxIndex gives MinIndex.
		/// </summary>
		public Index1<T> Mod(Index1<T> index) {
			return new Index1<T>(StartIndex + Helper.Mod(index.Value - StartIndex, Count));
		}

		public IEnumerator<Index1<T>> GetEnumerator() {
			for (var i = 0; i < Count; i++) {
				yield return new Index1<T>(StartIndex + i);
			}
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
	}
}
