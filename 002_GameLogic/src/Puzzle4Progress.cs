/*
 * Holds the sliding-puzzle state. Array maps each tile, by its right coordinate, to the cell it
 * occupies, and HoleArray lists the cells that are holes. Generation starts solved, places the
 * holes in the last cells of the last column, and then shuffles with random legal slides, so the
 * start is reachable by legal moves. Move checks a tile-to-hole slide, swaps the two entries and
 * returns effects. The puzzle counts as solved in its home layout or with every tile one step
 * further along the second coordinate; in the second case every render is animated home before the
 * final reveal.
 */
using System;
using System.Linq;
using DataBaseLib;
using UnityEngine;
using Utils;
using Random = System.Random;

namespace GameLogic
{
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
			var hole = StartSettings.Hole;
			HoleArray = new Array1<HoleSetInfo, Index2<RealCoord>>(
				new HoleSetInfo(hole)
			);
			foreach (var holeIndex in HoleArray.TraverseIndex())
				HoleArray[holeIndex] =
					new Index2<RealCoord>(SetInfoRight.Count1 - hole + holeIndex.Value, SetInfoRight.Count2 - 1);
			var list = HoleArray.TraverseIndex().ToList();
			foreach (var iteration in Helper.Traverse(StartSettings.Iteration))
			{
				var holeIndex = list.GetRandom(random);
				var direction = random.Next(DirectionCount);
				// random.Next(5) gives 0 to 4 steps. The loop stops early when the next cell
				// leaves the grid or is itself a hole.
				var continuation = random.Next(5);
				var delta = GetDelta(direction);
				foreach (var unused in Helper.Traverse(continuation))
				{
					var holePosition = HoleArray[holeIndex];
					var tilePosition = holePosition.Plus(delta);
					// InRange is checked first, so an off-grid cell never reaches the Array
					// lookups.
					if (SetInfoReal.InRange(tilePosition)
						&& CanMove(tilePosition, holePosition))
					{
						Index2<RightCoord> unused1;
						Index2<RightCoord> unused2;
						SwapTileAndHole(
							tilePosition,
							holePosition,
							out unused1,
							out unused2
						);
						HoleArray[holeIndex] = tilePosition;
					}
					else
						break;
				}
			}
		}

		/// <summary>
		/// Directions 0 and 1 step -1 and +1 along the first coordinate; 2 and 3 step along the
		/// second.
		/// </summary>
		private IndexDelta2<RealCoord> GetDelta(int direction)
		{
			switch (direction)
			{
				case 0: return new IndexDelta2<RealCoord>(-1, +0);
				case 1: return new IndexDelta2<RealCoord>(+1, +0);
				case 2: return new IndexDelta2<RealCoord>(+0, -1);
				case 3: return new IndexDelta2<RealCoord>(+0, +1);
				default: throw new ImpossibleHappenException();
			}
		}

		public bool CanMove(Index2<RealCoord> tilePosition, Index2<RealCoord> holePosition)
		{
			// A legal move needs the two cells to pass IsNear, the target to be a hole and the
			// source not to be one. Two holes side by side never swap.
			if (tilePosition.IsNear(holePosition))
			{
				var tileHole = HoleArray.FindIndex(i => i.IsEqual(tilePosition));
				var hole = HoleArray.FindIndex(i => i.IsEqual(holePosition));
				if (
					tileHole.IsNothing
					&& hole.IsJust
				)
					return true;
			}
			return false;
		}

		public MoveResult Move(Index2<RealCoord> tilePosition, Index2<RealCoord> holePosition)
		{
			// Throws on an illegal move, so callers test CanMove first, as the controller does.
			if (!CanMove(tilePosition, holePosition))
				throw new Exception();
			Index2<RightCoord> tileRightCoord;
			Index2<RightCoord> holeRightCoord;
			SwapTileAndHole(
				tilePosition,
				holePosition,
				out tileRightCoord,
				out holeRightCoord
			);
			// Runs after the swap, so the check sees the new layout.
			CheckComplete();
			var moveResult = new MoveResult();
			// The effect carries the moved tile's right coordinate and the cell it slides into.
			var movePuzzleFxProcess = moveResult.Add(new FifteenMovePuzzleFxProcess(tileRightCoord, holePosition));
			var timeoutFxProcess = moveResult.Add(new TimeoutFxProcess(0.3f, FxProcess.GroupType.PuzzleSimple));
			timeoutFxProcess.StartAfter(movePuzzleFxProcess);

			// In the shifted solution, every render is animated to its home cell after the first
			// timeout. Array is left unchanged, so IsComplete below still holds.
			if (IsCompleteRight())
				ShifteAllLeft(moveResult, timeoutFxProcess);
			if (IsComplete())
			{
				var dummyFxProcess = moveResult.Add(new DummyFxProcess());
				// The dummy waits for every effect added so far, so the hole reveal and the
				// one-second timeout begin only after all slides finish.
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
			// Covers every entry, hole renders included, so each one heads to its home cell.
			foreach (var pair in Array.TraverseWithIndex())
			{
				var rightPosition = pair.Index;
				var realPosition = rightPosition.ToOtherIndex<RealCoord>();
				var fifteenMovePuzzleFxProcess = moveResult.Add(
					new FifteenMovePuzzleFxProcess(rightPosition, realPosition)
				);
				fifteenMovePuzzleFxProcess.StartAfter(fxProcess);
			}
		}

		/// <summary>
		/// Swaps the tile and the hole between two cells. holePosition must be a hole, or this
		/// throws.
		/// </summary>
		private void SwapTileAndHole(
			Index2<RealCoord> tilePosition,
			Index2<RealCoord> holePosition,
			out Index2<RightCoord> tileRightPosition,
			out Index2<RightCoord> holeRightPosition
		)
		{
			// The hole's slot in HoleArray is needed so its cell can be updated after the swap.
			var hole = HoleArray.FindIndex(i => i.IsEqual(holePosition));
			if (hole.IsNothing)
				throw new ImpossibleHappenException();
			// Array starts as one entry per cell and swaps keep it that way, so an in-grid cell
			// finds exactly one entry.
			tileRightPosition = Array.FindIndex(i => i.IsEqual(tilePosition)).Value;
			holeRightPosition = Array.FindIndex(i => i.IsEqual(holePosition)).Value;
			// The tile and the hole entry trade cells, and the hole list follows the hole to the
			// tile's old cell.
			Array[tileRightPosition] = holePosition;
			Array[holeRightPosition] = tilePosition;
			HoleArray[hole.Value] = tilePosition;
		}

		public override bool IsComplete()
		{
			return IsCompleteLeft() || IsCompleteRight();
		}

		public bool IsCompleteLeft()
		{
			return Array.TraverseWithIndex()
				.All(
					pair =>
						IsHole(pair.Object)
						|| pair.Index == pair.Object.ToOtherIndex<RightCoord>()
				);
		}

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
