using System;

namespace Utils {
	/// <summary>
	/// Either a value (Just) or nothing; the default is nothing.
	/// </summary>
	public struct Maybe<T> {
		bool HasValue;
		T JustValue;

		public Maybe(T value) {
			HasValue = true;
			JustValue = value;
		}

		public bool IsJust {
			get {
				return HasValue;
			}
		}

		public bool IsNothing {
			get {
				return !HasValue;
			}
		}

		/// <summary>
		/// Throws when there is nothing; check IsJust first.
		/// </summary>
		public T Value {
			get {
				if (!HasValue) {
					throw new InvalidOperationException("Maybe holds nothing");
				}
				return JustValue;
			}
		}

		public void SetToNull() {
			HasValue = false;
			JustValue = default(T);
		}
	}
}
