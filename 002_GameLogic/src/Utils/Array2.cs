using System;
using System.Collections;
using System.Collections.Generic;

namespace Utils {
	/// <summary>
	/// One value for every cell of the grid set T. Enumerates the values row by row.
	/// </summary>
	public class Array2<T, V> : IEnumerable<V> where T : SetInfo2<T> {
		readonly V[,] Values;

		public Array2(T setInfo) {
			SetInfo = setInfo;
			Values = new V[setInfo.Count1, setInfo.Count2];
		}

		public T SetInfo { get; private set; }

		public V this[Index2<T> index] {
			get {
				return Get(index);
			}
			set {
				Set(index, value);
			}
		}

		public V Get(Index2<T> index) {
			return Values[index.Value1 - SetInfo.StartIndex1, index.Value2 - SetInfo.StartIndex2];
		}

		public void Set(Index2<T> index, V value) {
			Values[index.Value1 - SetInfo.StartIndex1, index.Value2 - SetInfo.StartIndex2] = value;
		}

		public void Swap(Index2<T> index1, Index2<T> index2) {
			var value = Get(index1);
			Set(index1, Get(index2));
			Set(index2, value);
		}

		public IEnumerable<Index2<T>> TraverseIndex() {
			return SetInfo;
		}

		public IEnumerable<(Index2<T> Index, V Object)> TraverseWithIndex() {
			foreach (var index in SetInfo) {
				yield return (index, Get(index));
			}
		}

		/// <summary>
		/// The first cell, row by row, whose value matches; nothing if none does.
		/// </summary>
		public Maybe<Index2<T>> FindIndex(Func<V, bool> predicate) {
			foreach (var index in SetInfo) {
				if (predicate(Get(index))) {
					return new Maybe<Index2<T>>(index);
				}
			}
			return new Maybe<Index2<T>>();
		}

		public IEnumerator<V> GetEnumerator() {
			foreach (var index in SetInfo) {
				yield return Get(index);
			}
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
	}
}
