/*
 * Drives a sliding-tile puzzle from mouse input, building its progress, grid manager and effects
 * controller through the base-class factory overrides. Each frame, after the base update and only
 * while enabled, it finds the cell collider under the cursor. Pressing the button on a cell starts
 * a drag and shows a selection frame. While the button stays held, moving onto another cell that
 * the progress accepts as a legal move performs the move and runs its effects. Releasing the
 * button ends the drag and hides the selection.
 */
using System;
using DataBaseLib;
using UnityEngine;
using Utils;
using Random = System.Random;


namespace GameLogic
{
	public class Puzzle4Controller :
		PuzzleController
		<
			Puzzle4StartSettings,
			Puzzle4Progress,
			Puzzle4GridManager,
			Puzzle4FxController
		>
	{
		/// <summary>
		/// Set by a press over a cell and cleared on release; no move logic runs unless a drag
		/// started on a cell.
		/// </summary>
		private bool Drag;
		/// <summary>
		/// The cell the dragged tile occupies. It is reassigned after each move, so a continued
		/// drag keeps sliding the same tile.
		/// </summary>
		private Index2<RealCoord> SelectedRealPosition;

		public Puzzle4Controller(
			LevelNumber levelNumber,
			Puzzle4StartSettings puzzle4StartSettings,
			PuzzlePanelGui puzzlePanelGui,
			PuzzleTopRightPanelGui puzzleTopRightPanelGui,
			PuzzleTopLeftPanelGui puzzleTopLeftPanelGui,
			PuzzleHelpPanelGui puzzleHelpPanelGui,
			PuzzleCompletedPanelGui puzzleCompletedPanelGui,
			PuzzleWinPanelGui puzzleWinPanelGui,
			ZtmlPanelGui ztmlPanelGui,
			StateMachineData stateMachineData,
			IStateMachine stateMachine
		)
			: base(
				levelNumber,
				puzzle4StartSettings,
				puzzlePanelGui,
				puzzleTopRightPanelGui,
				puzzleTopLeftPanelGui,
				puzzleHelpPanelGui,
				puzzleCompletedPanelGui,
				puzzleWinPanelGui,
				ztmlPanelGui,
				stateMachineData,
				stateMachine
			)
		{
		}

		protected override Puzzle4Progress ConstructPuzzleProgress(
			Random random,
			Puzzle4StartSettings startSettings
		)
		{
			return new Puzzle4Progress(random, startSettings);
		}

		protected override Puzzle4GridManager ConstructGridManager(
			Puzzle4Progress progress
		)
		{
			return new Puzzle4GridManager(progress);
		}

		protected override Puzzle4FxController ConstructPuzzleFxController(
			Puzzle4GridManager gridManager
		)
		{
			return new Puzzle4FxController(gridManager);
		}

		public override void OnUpdate(float elapse)
		{
			base.OnUpdate(elapse);
			if (!Enable)
				return;
			var selectedTile = GridManager.GetSelectedPuzzleTile(Camera);
			if (selectedTile != null)
			{
				// Finds the tile whose current cell is the hovered cell; a press starts a drag
				// only if such a tile exists.
				var rightPosition = Progress.Array.FindIndex(i => selectedTile.RealPosition.IsEqual(i));
				if (rightPosition.IsJust)
					if (Input.GetMouseButtonDown(0))
						if (!Drag)
						{
							Drag = true;
							SelectedRealPosition = selectedTile.RealPosition;
							// Frames the tile render now standing on the pressed cell, at the
							// selection layer.
							GridManager.ShowSelection(GridManager.PuzzleTile.Get(rightPosition.Value), PuzzleHelper.LayerTileSelection);
						}

				if (Drag)
					if (Input.GetMouseButton(0))
					{
						// Nothing happens while the cursor stays on the dragged tile's cell.
						// Otherwise CanMove requires the hovered cell to be a hole and the dragged
						// cell not to be one.
						if (SelectedRealPosition.NotEqual(selectedTile.RealPosition))
							if (Progress.CanMove(
								SelectedRealPosition,
								selectedTile.RealPosition
							))
							{
								var moveResult = Progress.Move(
									SelectedRealPosition,
									selectedTile.RealPosition
								);
								FxController.Execute(moveResult);
								// The tile now sits on the former hole, so the drag follows it
								// there.
								SelectedRealPosition = selectedTile.RealPosition;
							}
					}
					else
					{
						// Releasing the button anywhere over a tile ends the drag.
						Drag = false;
						GridManager.HideSelection();
					}
			}
			else if (Drag && !Input.GetMouseButton(0))
			{
				// Releasing it over no tile ends the drag too.
				Drag = false;
				GridManager.HideSelection();
			}
		}

		protected override void OnWin()
		{
			// The selection frame is cleared on a win even if the drag is still in progress.
			GridManager.HideSelection();
		}

		protected override string GetPuzzleDesription()
		{
			return StateMachineData.GetLocalizedText(LocalizedTextType.PuzzleFifteenZtml);
		}
	}
}
