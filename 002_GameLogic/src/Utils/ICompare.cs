namespace Utils {
	/// <summary>
	/// A total order on T: Compare tells whether this value is less than, equal to or greater
	/// than other.
	/// </summary>
	public interface ICompare<T> {
		CompareResult Compare(T other);
	}
}
