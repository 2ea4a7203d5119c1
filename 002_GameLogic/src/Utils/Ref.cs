namespace Utils {
	/// <summary>
	/// A value that may be missing: the default is null. Value is a field, so the parts of a
	/// struct value can be changed in place.
	/// </summary>
	public struct Ref<T> {
		public T Value;
		readonly bool HasValue;

		public Ref(T value) {
			Value = value;
			HasValue = true;
		}

		public bool IsNull {
			get {
				return !HasValue;
			}
		}
	}
}
