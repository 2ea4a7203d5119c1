/*
 * Sliding-puzzle settings: the base grid size and level, plus the number of hole cells and the
 * number of random shuffle rounds that generation applies.
 */
using DataBaseLib;
using UnityEngine;
using Utils;


namespace GameLogic
{
	public class Puzzle4StartSettings : StartSettings
	{
		public readonly int Hole;
		public readonly int Iteration;

		public Puzzle4StartSettings(
			int hole,
			int iteration,
			int row,
			int column,
			Index1<LevelSet> levelIndex
		)
			: base(
				row,
				column,
				PuzzleType.Puzzle4,
				levelIndex
			)
		{
			Hole = hole;
			Iteration = iteration;
		}
	}
}
