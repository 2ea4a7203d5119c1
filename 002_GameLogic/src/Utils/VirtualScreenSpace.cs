namespace Utils {
	/// <summary>
	/// The screen in the GUI's virtual units (the 2560 x 1706 layout scaled to the screen's
	/// shape), origin at the bottom left.
	/// </summary>
	public class VirtualScreenSpace {
		public readonly float Width;
		public readonly float Height;

		public VirtualScreenSpace(float width, float height) {
			Width = width;
			Height = height;
		}
	}
}
