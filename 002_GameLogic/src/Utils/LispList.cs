using System.Collections.Generic;
using System.Linq;

namespace Utils {
	/// <summary>
	/// An immutable list read from the front, Lisp style. Sublists share the items of the list
	/// they come from, so taking one costs nothing.
	/// </summary>
	public class LispList<T> {
		readonly T[] Items;
		readonly int Start;

		public LispList(IEnumerable<T> items) : this(0, items.ToArray()) {
		}

		/// <summary>
		/// The list of the items from startIndex on.
		/// </summary>
		public LispList(IEnumerable<T> items, int startIndex) : this(startIndex, items.ToArray()) {
		}

		LispList(int start, T[] items) {
			Items = items;
			Start = start < items.Length ? start : items.Length;
		}

		public bool IsNil() {
			return Start == Items.Length;
		}

		public int GetLength() {
			return Items.Length - Start;
		}

		/// <summary>
		/// The item at the given position from the front; GetHead(0) is the first item.
		/// </summary>
		public T GetHead(int index) {
			return Items[Start + index];
		}

		/// <summary>
		/// The list without its first count items; nil when count reaches the length.
		/// </summary>
		public LispList<T> GetSublist(int count) {
			return new LispList<T>(Start + count, Items);
		}

		/// <summary>
		/// The list after the item at the given position; GetTail(0) drops the first item.
		/// </summary>
		public LispList<T> GetTail(int index) {
			return GetSublist(index + 1);
		}

		/// <summary>
		/// The sublist that starts at the first item equal to value; nil if there is none.
		/// </summary>
		public LispList<T> FindSublist(T value) {
			var comparer = EqualityComparer<T>.Default;
			var sublist = this;
			while (!sublist.IsNil() && !comparer.Equals(sublist.GetHead(0), value)) {
				sublist = sublist.GetTail(0);
			}
			return sublist;
		}

		/// <summary>
		/// This list, then each shorter sublist down to the last item; nil is not included.
		/// </summary>
		public IEnumerable<LispList<T>> TraverseSublist() {
			var sublist = this;
			while (!sublist.IsNil()) {
				yield return sublist;
				sublist = sublist.GetTail(0);
			}
		}
	}
}
