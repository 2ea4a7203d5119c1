/*
 * The three outcomes of a comparison, as returned by CompareInt and ICompare.Compare.
 */
namespace Utils {
	public enum CompareResult {
		Less,
		Equal,
		Greater
	}
}
