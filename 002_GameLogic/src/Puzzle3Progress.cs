/*
 * Holds the state of a rotation puzzle: a grid of direction values from 0 to 3, filled at random
 * when it is built. Rotate moves one cell's value forward by one step modulo four. It then
 * re-checks completion and returns a move result in which a half-second timeout follows the rotate
 * effect. The puzzle is complete when every cell reads 0.
 */
using System;
using System.Linq;
using DataBaseLib;
using UnityEngine;
using Utils;
using Random = System.Random;


namespace GameLogic
{
	public class Puzzle3Progress :
		PuzzleProgress<Puzzle3StartSettings>
	{
		public const int DirectionCount = 4;
		public RightCoord SetInfo;
		public Array2<RightCoord, int> Array;
		public Maybe<Index2<RightCoord>> SelectedTileCoord;

		public Puzzle3Progress(Random random, Puzzle3StartSettings startSettings)
			: base(startSettings)
		{
			StartSettings = startSettings;
			SetInfo = new RightCoord(StartSettings.Row, StartSettings.Column);
			Array = new Array2<RightCoord, int>(SetInfo);
			SelectedTileCoord.SetToNull();
			// Array is sized before this call, so every cell gets a value. A grid drawn as all
			// zeros already satisfies IsComplete.
			Generate(random);
		}

		private void Generate(Random random)
		{
			foreach (var i in Array.TraverseIndex())
				Array.Set(i, random.Next(DirectionCount));
		}

		public MoveResult Rotate(Index2<RightCoord> coord)
		{
			var direction = Array.Get(coord);
			// Wraps around: a direction of 3 gives Mod(4, 4) = 0.
			Array.Set(coord, Helper.Mod(direction + 1, DirectionCount));
			// The new value is stored before the check, so CheckComplete sees the result of this
			// rotation.
			CheckComplete();
			var moveResult = new MoveResult();
			// Passes 1, the same step that was added to the stored direction above.
			var rotateFxProcess = moveResult.Add(new RotatePuzzleFxProcess(coord, 1));
			var timeoutFxProcess = moveResult.Add(new TimeoutFxProcess(0.5f, FxProcess.GroupType.PuzzleSimple));
			timeoutFxProcess.StartAfter(rotateFxProcess);
			return moveResult;
		}

		public override bool IsComplete()
		{
			return Array.All(direction => direction == 0);
		}
	}

	public class Puzzle3StartSettings : StartSettings
	{
		public Puzzle3StartSettings(
			int row,
			int column,
			Index1<LevelSet> levelIndex
		)
			: base(
				row,
				column,
				PuzzleType.Puzzle3,
				levelIndex
			)
		{
		}
	}
}
