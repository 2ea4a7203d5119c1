/*
 * Maps int ordering to CompareResult and builds six relational tests on ICompare from a single
 * Compare call each; the or-equal tests are the negation of the opposite result.
 */
namespace Utils {
	public static class CompareHelper {
		/// <summary>
		/// E.g. CompareInt(2, 5) gives Less and CompareInt(5, 5) gives Equal.
		/// </summary>
		public static CompareResult CompareInt(int value1, int value2) {
			if (value1 < value2) {
				return CompareResult.Less;
			}
			if (value1 > value2) {
				return CompareResult.Greater;
			}
			return CompareResult.Equal;
		}

		public static bool IsEqual<T>(T value1, T value2) where T : ICompare<T> {
			return value1.Compare(value2) == CompareResult.Equal;
		}

		public static bool NotEqual<T>(T value1, T value2) where T : ICompare<T> {
			return value1.Compare(value2) != CompareResult.Equal;
		}

		public static bool Less<T>(T value1, T value2) where T : ICompare<T> {
			return value1.Compare(value2) == CompareResult.Less;
		}

		public static bool Greater<T>(T value1, T value2) where T : ICompare<T> {
			return value1.Compare(value2) == CompareResult.Greater;
		}

		/// <summary>
		/// Anything but Greater counts, so Less and Equal both give true.
		/// </summary>
		public static bool LessOrEqual<T>(T value1, T value2) where T : ICompare<T> {
			return value1.Compare(value2) != CompareResult.Greater;
		}

		public static bool GreaterOrEqual<T>(T value1, T value2) where T : ICompare<T> {
			return value1.Compare(value2) != CompareResult.Less;
		}
	}
}
