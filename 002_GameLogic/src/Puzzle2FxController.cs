/*
 * Turns memory-puzzle effects into actions on the grid. GetFxProcessRender picks a render for each
 * effect: a hide effect goes to the generic puzzle render with this controller, open and close
 * effects go to their own renders, and anything else goes to the base. OpenTile and CloseTile turn
 * a tile and play a sound, and Execute hides every tile listed in a hide effect.
 */
using System;
using Utils;

namespace GameLogic
{
    public class Puzzle2FxController : PuzzleFxController<Puzzle2GridManager>
    {
		public Puzzle2FxController(Puzzle2GridManager puzzle2GridManager) : base(puzzle2GridManager)
        {
        }

        public override FxProcessRender GetPuzzleFxProcessRender(FxProcess fxProcess)
        {
            // Returns null for every effect; this controller chooses its renders in
            // GetFxProcessRender instead.
            return null;
        }

        public override FxProcessRender GetFxProcessRender(FxProcess fxProcess)
        {
            if (fxProcess is HidePuzzleFxProcess)
            {
                return new PuzzleFxProcessRender<Puzzle2GridManager>(this, fxProcess);
            }
            if (fxProcess is OpenPuzzleFxProcess)
            {
                OpenPuzzleFxProcess process = fxProcess as OpenPuzzleFxProcess;
                return new OpenPuzzleFxProcessRender(this, process);               
            }
            if (fxProcess is ClosePuzzleFxProcess)
            {
                ClosePuzzleFxProcess process = fxProcess as ClosePuzzleFxProcess;
                return new ClosePuzzleFxProcessRender(this, process);
            }


                return base.GetFxProcessRender(fxProcess);
        }

        public override void Execute(FxProcess fxProcess)
        {
            if (fxProcess is HidePuzzleFxProcess)
            {
                HidePuzzleFxProcess process = fxProcess as HidePuzzleFxProcess;
                foreach (var coord in process.TilePositionList)
                {
                    GridManager.HidePuzzleTile(coord);
                }
                SoundManager.Instance.Play(DataBaseLib.SoundType.GreedFallDown);

            }
            else
            {
                // Any effect other than a hide effect throws, with its type name in the message.
                throw new Exception(string.Format("Unknown stateFxProcess {0}", fxProcess.GetType().Name.Envelope()));
            }
        }
        public void OpenTile(Index2<RightCoord> index)
        {
            GridManager.OpenPuzzleTile(index);
            // Opening plays the move-end sound, while closing plays the move-start sound.
            SoundManager.Instance.Play(DataBaseLib.SoundType.GreedMoveEnd);
        }
        public void CloseTile(Index2<RightCoord> index)
        {
            GridManager.ClosePuzzleTile(index);
            SoundManager.Instance.Play(DataBaseLib.SoundType.GreedMoveStart);
        }
    }
}
