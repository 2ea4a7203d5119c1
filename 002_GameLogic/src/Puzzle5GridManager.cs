/*
 * Builds and updates the scene for a Puzzle5Progress. It makes one tile render per right
 * coordinate from the progress's Array value for that coordinate and the real-grid extent. It also
 * makes one extra render that starts hidden. That extra render can take any right coordinate, be
 * placed at a cell plus an offset and glide to a cell, separately from the grid. OnUpdate advances
 * the extra render, every grid tile and the selection frame.
 */
using System.Collections.Generic;
using Utils;

namespace GameLogic
{
	public class Puzzle5GridManager :
		PuzzleGridManager
		<
			Puzzle5Progress,
			Puzzle5StartSettings,
			Puzzle5TileRender
		>
	{
		public readonly Array2<RightCoord, Puzzle5TileRender> PuzzleTile;
		public readonly Puzzle5TileRender AdditionalPuzzleTile;
		private readonly PuzzleTileSelection PuzzleTileSelection;

		public Puzzle5GridManager(Puzzle5Progress puzzle5Progress)
			: base(puzzle5Progress)
		{
			PuzzleTile = new Array2<RightCoord, Puzzle5TileRender>(
				PuzzleProgress.SetInfoRight
			);
			PuzzleTileSelection = new PuzzleTileSelection(PuzzleGameObject);
			PuzzleTileSelection.Color = GameLogic.PuzzleTileSelection.GreedColor;
			foreach (var coordTile in PuzzleTile.TraverseIndex())
			{
				var puzzleTile = new Puzzle5TileRender(
					puzzle5Progress.SetInfoReal,
					PuzzleProgress.Array.Get(coordTile),
					PuzzleGameObject,
					coordTile,
					puzzle5Progress.StartSettings.LevelIndex
				);
				PuzzleTile.Set(coordTile, puzzleTile);
				SetScaleOffset(puzzleTile);
			}


			// Starts at coordinate (0,0) and hidden. AdditionalPuzzleSetPosition later assigns its
			// right coordinate and position.
			AdditionalPuzzleTile = new Puzzle5TileRender(
				puzzle5Progress.SetInfoReal,
				new Index2<RealCoord>(0, 0),
				PuzzleGameObject,
				new Index2<RightCoord>(0, 0),
				puzzle5Progress.StartSettings.LevelIndex
			);
			AdditionalPuzzleTile.Hide();
		}

		public override void OnUpdate(float elapse)
		{
			AdditionalPuzzleTile.OnUpdate(elapse);
			foreach (var render in PuzzleTile)
				render.OnUpdate(elapse);
			PuzzleTileSelection.OnUpdate(elapse);
		}

		public Puzzle5TileRender GetPuzzleTile(Index2<RightCoord> coord)
		{
			return PuzzleTile[coord];
		}

		/// <summary>
		/// Hit tests here walk the tile renders themselves, so a hit yields a tile, not a fixed
		/// cell.
		/// </summary>
		protected override IEnumerable<Puzzle5TileRender> TraversePuzzleTile()
		{
			return PuzzleTile;
		}

		public void ShowSelection(Puzzle5TileRender puzzleTile, float z)
		{
			PuzzleTileSelection.Show(puzzleTile, z);
		}

		public void HideSelection()
		{
			PuzzleTileSelection.Hide();
		}

		public void Move(Index2<RightCoord> rightCoord, Index2<RealCoord> realCoord)
		{
			PuzzleTile.Get(rightCoord).MoveTo(realCoord);
		}

		public void AdditionalPuzzleSetPosition(
			UnityEngine.Vector3 positionDelta,
			Index2<RealCoord> realCoord,
			Index2<RightCoord> rightCoord
		)
		{
			AdditionalPuzzleTile.SetRightCoord(rightCoord);
			// The position is the cell's spot offset by positionDelta, applied after the right
			// coordinate has been set.
			AdditionalPuzzleTile.SetPosition(realCoord, positionDelta);
		}

		public void AdditionalPuzzleMoveTo(Index2<RealCoord> realCoord)
		{
			AdditionalPuzzleTile.MoveTo(realCoord);
		}
	}
}
