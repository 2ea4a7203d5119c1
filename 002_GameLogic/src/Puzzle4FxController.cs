/*
 * Maps sliding-puzzle effect processes to renders and applies them to the grid manager. A move
 * process glides one tile render to its new cell and plays the slide sound. A show-hole process
 * fades every tile render in. Execute throws for any other type, while GetPuzzleFxProcessRender
 * returns null for it.
 */
using System;

namespace GameLogic
{
	public class Puzzle4FxController :
		PuzzleFxController
		<
			Puzzle4GridManager
		>
	{
		public Puzzle4FxController(
			Puzzle4GridManager puzzle4GridManager
		)
			: base(
				puzzle4GridManager
			)
		{
		}

		public override FxProcessRender GetPuzzleFxProcessRender(FxProcess fxProcess)
		{
			// Both known process types share the same generic render type; they differ only in
			// what Execute does.
			if (fxProcess is FifteenShowHoleFxProcess)
				return new PuzzleFxProcessRender
				<
					Puzzle4GridManager
				>(
					this,
					fxProcess
				);
			if (fxProcess is FifteenMovePuzzleFxProcess)
				return new PuzzleFxProcessRender
				<
					Puzzle4GridManager
				>(
					this,
					fxProcess
				);
			return null;
		}

		public override void Execute(FxProcess fxProcess)
		{
			if (fxProcess is FifteenMovePuzzleFxProcess)
			{
				var movePuzzleFxProcess = fxProcess as FifteenMovePuzzleFxProcess;
				// The tile render is found by its right coordinate, then sent to the real cell it
				// slides into.
				GridManager.Move(movePuzzleFxProcess.TileRightPosition, movePuzzleFxProcess.TileRealPosition);
				SoundManager.Instance.Play(DataBaseLib.SoundType.PuzzleSlide);
			}
			else
			if (fxProcess is FifteenShowHoleFxProcess)
			{
				GridManager.ShowHoles();
			}
			else
				throw new Exception(string.Format("Unknown stateFxProcess {0}",
					Utils.Helper.Envelope(fxProcess.GetType().Name)));
		}
	}
}
