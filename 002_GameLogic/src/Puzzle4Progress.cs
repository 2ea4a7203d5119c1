using System;
using System.Linq;
using DataBaseLib;
using UnityEngine;
using Utils;
using Random = System.Random;

namespace GameLogic
{
	/// <summary>
	/// Sliding puzzle. Array maps each logical tile to the cell it occupies. HoleArray lists the
	/// cells that currently hold holes.
	/// </summary>
	public class Puzzle4Progress : PuzzleProgress<Puzzle4StartSettings>
	{
		public const int DirectionCount = 4;
		public RightCoord SetInfoRight;
		public RealCoord SetInfoReal;
		public Array2<RightCoord, Index2<RealCoord>> Array;
		public Array1<HoleSetInfo, Index2<RealCoord>> HoleArray;
		public Maybe<Index2<RightCoord>> SelectedTileCoord;

		public Puzzle4Progress(Random random, Puzzle4StartSettings startSettings)
			: base(startSettings)
		{
			SetInfoRight = new RightCoord(
				StartSettings.Row,
				StartSettings.Column
			);
			SetInfoReal = new RealCoord(
				StartSettings.Row,
				StartSettings.Column,
				0,
				0
			);
			Array = new Array2<RightCoord, Index2<RealCoord>>(
				SetInfoRight
			);
			SelectedTileCoord.SetToNull();
			Generate(random);
		}

		private void Generate(Random random)
		{
			foreach (var coordRight in Array.TraverseIndex())
				Array.Set(coordRight, coordRight.ToOtherIndex<RealCoord>());
			// Holes start in the last column, in the bottom Hole rows. For example, with 4 rows
			// and Hole = 1 the hole is at (3, last column).
			var hole = StartSettings.Hole;
			HoleArray = new Array1<HoleSetInfo, Index2<RealCoord>>(
				new HoleSetInfo(hole)
			);
			foreach (var coordHole in HoleArray.TraverseIndex())
				HoleArray[coordHole] =
					new Index2<RealCoord>(SetInfoRight.Count1 - hole + coordHole.Value, SetInfoRight.Count2 - 1);
			var list = HoleArray.TraverseIndex().ToList();
			// Shuffling uses only legal hole moves from the solved layout, so the board is always
			// solvable. Each iteration slides one hole up to 4 steps in one direction.
			foreach (var iteration in Helper.Traverse(StartSettings.Iteration))
			{
				var coordHole = list.GetRandom(random);
				var direction = random.Next(DirectionCount);
				var continuation = random.Next(5);
				var delta = GetDelta(direction);
				foreach (var unused in Helper.Traverse(continuation))
				{
					var realCoord = HoleArray[coordHole];
					var realCoord2 = realCoord.Plus(delta);
					// A run stops early at the board edge or at another hole.
					if (SetInfoReal.InRange(realCoord2)
						&& CanMove(realCoord2, realCoord))
					{
						Index2<RightCoord> unused1;
						Index2<RightCoord> unused2;
						Move2(
							realCoord2,
							realCoord,
							out unused1,
							out unused2
						);
						HoleArray[coordHole] = realCoord2;
					}
					else
						break;
				}
			}
		}

		private IndexDelta2<RealCoord> GetDelta(int direction)
		{
			switch (direction)
			{
				case 0: return new IndexDelta2<RealCoord>(-1, +0);
				case 1: return new IndexDelta2<RealCoord>(+1, +0);
				case 2: return new IndexDelta2<RealCoord>(+0, -1);
				case 3: return new IndexDelta2<RealCoord>(+0, +1);
				// The direction comes from random.Next(DirectionCount), so only 0..3 ever reach
				// this switch.
				default: throw new ImpossibleHappenException();
			}
		}

		/// <summary>
		/// A move is legal only when a non-hole cell is next to a hole cell.
		/// </summary>
		public bool CanMove(Index2<RealCoord> realPosition1, Index2<RealCoord> realPosition2)
		{
			if (realPosition1.IsNear(realPosition2))
			{
				var coord1 = HoleArray.FindIndex(i => i.IsEqual(realPosition1));
				var coord2 = HoleArray.FindIndex(i => i.IsEqual(realPosition2));
				if (
					coord1.IsNothing
					&& coord2.IsJust
				)
					return true;
			}
			return false;
		}

		public MoveResult Move(Index2<RealCoord> realPosition1, Index2<RealCoord> realPosition2)
		{
			if (!CanMove(realPosition1, realPosition2))
				throw new Exception();
			Index2<RightCoord> rightCoord1;
			Index2<RightCoord> rightCoord2;
			Move2(
				realPosition1,
				realPosition2,
				out rightCoord1,
				out rightCoord2
			);
			CheckComplete();
			var moveResult = new MoveResult();
			var movePuzzleFxProcess = moveResult.Add(new FifteenMovePuzzleFxProcess(rightCoord1, realPosition2));
			var timeoutFxProcess = moveResult.Add(new TimeoutFxProcess(0.3f, FxProcess.GroupType.PuzzleSimple));
			timeoutFxProcess.StartAfter(movePuzzleFxProcess);

			// A right-shifted solution triggers a slide of all tiles one column left, after the
			// move pause, so the final layout always looks the same.
			if (IsCompleteRight())
				ShifteAllLeft(moveResult, timeoutFxProcess);
			if (IsComplete())
			{
				var dummyFxProcess = moveResult.Add(new DummyFxProcess());
				// The dummy waits for every queued effect, so the holes appear only after all
				// slides have finished.
				dummyFxProcess.StartAfter(moveResult.TraverseFxProcess());
				var showHoleFxProcess = moveResult.Add(new FifteenShowHoleFxProcess());
				showHoleFxProcess.StartAfter(dummyFxProcess);
				var timeoutFxProcess2 = moveResult.Add(new TimeoutFxProcess(1, FxProcess.GroupType.PuzzleSimple));
				timeoutFxProcess2.StartAfter(dummyFxProcess);
			}
			return moveResult;
		}

		private void ShifteAllLeft(MoveResult moveResult, FxProcess fxProcess)
		{
			foreach (var pair in Array.TraverseWithIndex())
			{
				var rightPosition1 = pair.Index;
				var realPosition2 = rightPosition1.ToOtherIndex<RealCoord>();
				var fifteenMovePuzzleFxProcess = moveResult.Add(
					new FifteenMovePuzzleFxProcess(rightPosition1, realPosition2)
				);
				fifteenMovePuzzleFxProcess.StartAfter(fxProcess);
			}
		}

		/// <summary>
		/// Swaps the tile and the hole between two cells. realPosition2 must be a hole, or this
		/// throws.
		/// </summary>
		private void Move2(
			Index2<RealCoord> realPosition1,
			Index2<RealCoord> realPosition2,
			out Index2<RightCoord> rightPosition1,
			out Index2<RightCoord> rightPosition2
		)
		{
			var coord = HoleArray.FindIndex(i => i.IsEqual(realPosition2));
			if (coord.IsNothing)
				throw new ImpossibleHappenException();
			rightPosition1 = Array.FindIndex(i => i.IsEqual(realPosition1)).Value;
			rightPosition2 = Array.FindIndex(i => i.IsEqual(realPosition2)).Value;
			// Both the tile map and the hole list are updated together, so IsHole stays in step
			// with Array.
			Array[rightPosition1] = realPosition2;
			Array[rightPosition2] = realPosition1;
			HoleArray[coord.Value] = realPosition1;
		}

		public override bool IsComplete()
		{
			return IsCompleteLeft() || IsCompleteRight();
		}

		/// <summary>
		/// Holes are ignored, so any placement of the holes that leaves the tiles in order counts
		/// as solved.
		/// </summary>
		public bool IsCompleteLeft()
		{
			return Array.TraverseWithIndex()
				.All(
					pair =>
						IsHole(pair.Object)
						|| pair.Index == pair.Object.ToOtherIndex<RightCoord>()
				);
		}

		/// <summary>
		/// Also accepts every tile sitting one column right of its home cell, for example tile
		/// (0,0) at (0,1).
		/// </summary>
		public bool IsCompleteRight()
		{
			return Array.TraverseWithIndex()
				.All(
					pair =>
						IsHole(pair.Object)
						|| pair.Index == pair.Object.Plus(new IndexDelta2<RealCoord>(0, -1)).ToOtherIndex<RightCoord>()
				);
		}

		public bool IsHole(Index2<RealCoord> realCoord)
		{
			return HoleArray.FindIndex(
				p => p.IsEqual(realCoord)
			).IsJust;
		}
	}
}
