namespace Utils {
	/// <summary>
	/// A row and column of a tile grid; T only tags which grid the coordinate belongs to.
	/// </summary>
	public struct TileCoord<T> {
		public readonly int Row;
		public readonly int Column;

		public TileCoord(int row, int column) {
			Row = row;
			Column = column;
		}
	}
}
