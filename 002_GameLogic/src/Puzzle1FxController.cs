/*
 * Shows the swap puzzle's effect processes on its grid manager. Execute handles selection,
 * deselection and swap processes and throws for any other kind. Only swaps get a render object
 * from GetPuzzleFxProcessRender; every other process gets null.
 */
using System;
using Utils;

namespace GameLogic
{
    public class Puzzle1FxController : PuzzleFxController<Puzzle1GridManager>
    {
        public Puzzle1FxController(Puzzle1GridManager puzzle1GridManager) : base(puzzle1GridManager)
        {
        }

        public override FxProcessRender GetPuzzleFxProcessRender(FxProcess fxProcess)
        {
            if (fxProcess is SwapPuzzleFxProcess)
            {
                return new PuzzleFxProcessRender<Puzzle1GridManager>(this, fxProcess);
            }
            return null;
        }

        /// <summary>
        /// A selection is shown or hidden at once; a swap moves both tiles.
        /// </summary>
        public override void Execute(FxProcess fxProcess)
        {
            if (fxProcess is SelectPuzzleFxProcess)
            {
                var selectPuzzleFxProcess = fxProcess as SelectPuzzleFxProcess;
                GridManager.ShowSelection(GridManager.PuzzleTile.Get(selectPuzzleFxProcess.TileCoord), PuzzleHelper.LayerTileSelection);
            }
            else if (fxProcess is DeselectPuzzleFxProcess)
            {
                GridManager.HideSelection();
            }
            else if (fxProcess is SwapPuzzleFxProcess)
            {
                var swapPuzzleFxProcess = fxProcess as SwapPuzzleFxProcess;
                // The highlight is cleared first, so no selection marker is left on a tile that
                // moves away.
                GridManager.HideSelection();
                // Each of the two tiles is passed with both its right and real coordinates for the
                // grid manager to place.
                GridManager.Swap(swapPuzzleFxProcess.RightTileCoord1, swapPuzzleFxProcess.RealTileCoord1,
                    swapPuzzleFxProcess.RightTileCoord2, swapPuzzleFxProcess.RealTileCoord2);
                // Every swap plays the slide sound once.
                SoundManager.Instance.Play(DataBaseLib.SoundType.PuzzleSlide);
            }
            else
            {
                // A new process kind needs its own branch here, or it ends in this exception
                // naming its class.
                throw new Exception(string.Format("Unknown stateFxProcess {0}", fxProcess.GetType().Name.Envelope()));
            }
        }
    }
}
