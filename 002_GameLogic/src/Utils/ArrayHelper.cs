using System;
using System.Collections.Generic;

namespace Utils {
	public static class ArrayHelper {
		public static Maybe<T> Just<T>(this T value) {
			return new Maybe<T>(value);
		}

		public static T GetRandom<T>(this IList<T> list, Random random) {
			return list[random.Next(list.Count)];
		}

		/// <summary>
		/// Takes a random item out of the list and returns it.
		/// </summary>
		public static T TakeRandom<T>(this IList<T> list, Random random) {
			var index = random.Next(list.Count);
			var item = list[index];
			list.RemoveAt(index);
			return item;
		}

		/// <summary>
		/// The items followed by one more.
		/// </summary>
		public static IEnumerable<T> ConcatSingle<T>(this IEnumerable<T> items, T item) {
			foreach (var i in items) {
				yield return i;
			}
			yield return item;
		}

		/// <summary>
		/// The first item with the largest key; the default of T when there are no items.
		/// </summary>
		public static T Maximize<T, TKey>(this IEnumerable<T> items, Func<T, TKey> key) where TKey : IComparable<TKey> {
			var found = false;
			var best = default(T);
			var bestKey = default(TKey);
			foreach (var item in items) {
				var itemKey = key(item);
				if (!found || itemKey.CompareTo(bestKey) > 0) {
					found = true;
					best = item;
					bestKey = itemKey;
				}
			}
			return best;
		}
	}
}
