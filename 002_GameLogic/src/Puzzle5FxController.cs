/*
 * Plays the loop puzzle's shift effects on its grid manager. Only ShiftFxProcess is handled:
 * GetPuzzleFxProcessRender gives it a render, and Execute places the spare tile, moves each
 * shifted tile and plays the slide sound.
 */
using System;
using Utils;

namespace GameLogic
{
    public class Puzzle5FxController : PuzzleFxController<Puzzle5GridManager>
    {
        public Puzzle5FxController(Puzzle5GridManager puzzle5GridManager) : base(puzzle5GridManager)
        {
        }

        public override FxProcessRender GetPuzzleFxProcessRender(FxProcess fxProcess)
        {
            if (fxProcess is ShiftFxProcess)
            {
                return new PuzzleFxProcessRender<Puzzle5GridManager>(this, fxProcess);
            }
            // Any other process gets no render.
            return null;
        }

        /// <summary>
        /// The spare tile carries the piece that leaves the board off it, while the line moves
        /// and the real tile comes in on the other side.
        /// </summary>
        public override void Execute(FxProcess fxProcess)
        {
            if (fxProcess is ShiftFxProcess)
            {
                var shiftFxProcess = fxProcess as ShiftFxProcess;
                // The spare tile is placed before any tile is moved, so it is in position when the
                // line starts to glide.
                GridManager.AdditionalPuzzleSetPosition(shiftFxProcess.PositionDelta, shiftFxProcess.AdditionalRealCoord, shiftFxProcess.AdditionalRightCoord);
                foreach (var pair in shiftFxProcess.Dictionary)
                {
                    GridManager.Move(pair.Key, pair.Value);
                }
                GridManager.AdditionalPuzzleMoveTo(shiftFxProcess.AdditionalRealCoord);
                SoundManager.Instance.Play(DataBaseLib.SoundType.PuzzleSlide);
            }
            else
            {
                // An unknown process is an error here, unlike in GetPuzzleFxProcessRender, which
                // returns null for it.
                throw new Exception(string.Format("Unknown stateFxProcess {0}", fxProcess.GetType().Name.Envelope()));
            }
        }
    }
}
