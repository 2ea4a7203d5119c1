/*
 * Builds and updates the scene side of the sliding puzzle from a Puzzle4Progress. It keeps two
 * grids over the same extent. The first holds one fixed collider per cell, which the base class
 * walks to find the hovered cell. The second holds one tile render per right coordinate, placed at
 * the cell the progress assigns it and flagged as a hole if that cell is in the hole list. A
 * background quad and a selection frame complete the view. The controller and the effects
 * controller drive it through Move, ShowHoles and the selection methods.
 */
using System.Collections.Generic;
using Utils;

namespace GameLogic
{
	public class Puzzle4GridManager :
		PuzzleGridManager
		<
			Puzzle4Progress,
			Puzzle4StartSettings,
			Puzzle4TileColliderRender
		>
	{
		/// <summary>
		/// Indexed by right coordinate, which is the tile's identity. A render moves between cells,
		/// but its index here never changes.
		/// </summary>
		public readonly Array2<RightCoord, Puzzle4TileRender> PuzzleTile;
		/// <summary>
		/// Indexed by cell. Colliders stay put, so a hit test yields a cell, not the tile that
		/// happens to be on it.
		/// </summary>
		private readonly Array2<RealCoord, Puzzle4TileColliderRender> PuzzleTileCollider;
		private readonly PuzzleTileSelection PuzzleTileSelection;
		private readonly PuzzleTileRender PuzzleBackgrounRender;

		public Puzzle4GridManager(Puzzle4Progress puzzle4Progress)
			: base(puzzle4Progress)
		{
			// Copies the counts and start indices of the right-coordinate set, so both grids cover
			// the same cells.
			var colliderSetInfo = new RealCoord(
				PuzzleProgress.SetInfoRight.Count1,
				PuzzleProgress.SetInfoRight.Count2,
				PuzzleProgress.SetInfoRight.StartIndex1,
				PuzzleProgress.SetInfoRight.StartIndex2
			);
			PuzzleTile = new Array2<RightCoord, Puzzle4TileRender>(
				PuzzleProgress.SetInfoRight
			);
			PuzzleTileCollider = new Array2<RealCoord, Puzzle4TileColliderRender>(
				colliderSetInfo
			);
			PuzzleTileSelection = new PuzzleTileSelection(PuzzleGameObject);
			PuzzleTileSelection.Color = GameLogic.PuzzleTileSelection.GreedColor;
			PuzzleBackgrounRender = new PuzzleTileRender(
				PuzzleGameObject,
				new Index2<RightCoord>(),
				puzzle4Progress.StartSettings.LevelIndex
			);
			PuzzleBackgrounRender.SetCurrentPosition(
				PuzzleHelper.GetCenterBackgrounPositionLocal(PuzzleTile.SetInfo, 0)
			);
			PuzzleBackgrounRender.SetCurrentScale(
				PuzzleHelper.GetCenterBackgroundScaleLocal(PuzzleTile.SetInfo)
			);
			PuzzleBackgrounRender.SetMaterial(
				RenderHelper.LoadMaterial("Puzzle/PuzzleFifteenBackgroundMat")
			);
			PuzzleBackgrounRender.SetMaterialScale(RenderHelper.FloatToScale(1), UnityEngine.Vector2.zero);
			// The background collider is disabled here and the tile colliders below, leaving the
			// cell colliders as the hit targets among these objects.
			PuzzleBackgrounRender.SetColliderEnabled(false);
			foreach (var coordCollider in PuzzleTileCollider.TraverseIndex())
			{
				var puzzle4TileColliderRender = new Puzzle4TileColliderRender(
					coordCollider,
					PuzzleGameObject
				);
				PuzzleTileCollider.Set(coordCollider, puzzle4TileColliderRender);
			}
			foreach (var coordTile in PuzzleTile.TraverseIndex())
			{
				// The cell this tile occupies after the shuffle, so tiles start out scattered.
				var puzzleCoord = PuzzleProgress.Array[coordTile];
				var puzzleTile = new Puzzle4TileRender(
					puzzleCoord,
					PuzzleProgress.HoleArray
						.FindIndex(p => p.IsEqual(puzzleCoord)).IsJust,
					PuzzleGameObject,
					coordTile,
					puzzle4Progress.StartSettings.LevelIndex
				);
				puzzleTile.SetColliderEnabled(false);
				PuzzleTile.Set(coordTile, puzzleTile);
				SetScaleOffset(puzzleTile);
			}
		}

		public override void OnUpdate(float elapse)
		{
			// Only tile renders and the selection animate; colliders and the background are static
			// after construction.
			foreach (var render in PuzzleTile)
				render.OnUpdate(elapse);
			PuzzleTileSelection.OnUpdate(elapse);
		}

		protected override IEnumerable<Puzzle4TileColliderRender> TraversePuzzleTile()
		{
			return PuzzleTileCollider;
		}

		public void ShowSelection(Puzzle4TileRender puzzleTile, float z)
		{
			PuzzleTileSelection.Show(puzzleTile, z);
		}

		public void HideSelection()
		{
			PuzzleTileSelection.Hide();
		}

		public void ShowHoles()
		{
			foreach (var render in PuzzleTile)
				render.Show();
		}

		public void Move(Index2<RightCoord> rightPosition, Index2<RealCoord> realPosition)
		{
			PuzzleTile.Get(rightPosition).MoveTo(realPosition);
		}
	}
}
