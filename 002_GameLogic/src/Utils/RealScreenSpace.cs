namespace Utils {
	/// <summary>
	/// Tags points of the screen in real pixels, origin at the bottom left.
	/// </summary>
	public class RealScreenSpace {
	}
}
