using System;
using System.Collections;
using System.Collections.Generic;

namespace Utils {
	/// <summary>
	/// One value for every index of the set T. Enumerates the values in index order.
	/// </summary>
	public class Array1<T, V> : IEnumerable<V> where T : SetInfo1<T> {
		readonly V[] Values;

		public Array1(T setInfo) {
			SetInfo = setInfo;
			Values = new V[setInfo.Count];
		}

		public T SetInfo { get; private set; }

		public V this[Index1<T> index] {
			get {
				return Get(index);
			}
			set {
				Set(index, value);
			}
		}

		public V Get(Index1<T> index) {
			return Values[SetInfo.GetInternalIndex(index)];
		}

		public void Set(Index1<T> index, V value) {
			Values[SetInfo.GetInternalIndex(index)] = value;
		}

		public IEnumerable<Index1<T>> TraverseIndex() {
			return SetInfo;
		}

		public IEnumerable<(Index1<T> Index, V Object)> TraverseWithIndex() {
			foreach (var index in SetInfo) {
				yield return (index, Get(index));
			}
		}

		/// <summary>
		/// The first index, in index order, whose value matches; nothing if none does.
		/// </summary>
		public Maybe<Index1<T>> FindIndex(Func<V, bool> predicate) {
			foreach (var index in SetInfo) {
				if (predicate(Get(index))) {
					return new Maybe<Index1<T>>(index);
				}
			}
			return new Maybe<Index1<T>>();
		}

		public IEnumerator<V> GetEnumerator() {
			return ((IEnumerable<V>)Values).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
	}
}
