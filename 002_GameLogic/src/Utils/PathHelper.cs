using GameLogic;

namespace Utils {
	public static class PathHelper {
		/// <summary>
		/// The material of a memory card picture, e.g. picture 3 gives "Puzzle/PuzzleMemory03Mat".
		/// </summary>
		public static string GetMaterialName(Index1<PuzzleImageSetInfo1> imageIndex) {
			return string.Format("Puzzle/PuzzleMemory{0}Mat", imageIndex.Value.Digit2());
		}
	}
}
