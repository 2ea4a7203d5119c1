using System.Collections.Generic;

namespace Utils {
	/// <summary>
	/// A value that remembers whether the last Set changed it. The default holds default(T).
	/// </summary>
	public struct VersionValue<T> {
		T Value;
		public bool Changed { get; private set; }

		public void Set(T value) {
			Changed = !EqualityComparer<T>.Default.Equals(value, Value);
			Value = value;
		}
	}
}
