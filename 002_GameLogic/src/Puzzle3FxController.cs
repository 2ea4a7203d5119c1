/*
 * Turns rotation-puzzle effects into tile rotations. GetPuzzleFxProcessRender wraps each rotate
 * effect in the generic puzzle render. Execute applies the effect's DirectionChange to the tile at
 * TileCoord through the grid manager and plays the rotation sound.
 */
using System;
using Utils;

namespace GameLogic
{
///<summary>Контролирует шаблонные плитки как вращаются.</summary>
    public class Puzzle3FxController : PuzzleFxController<Puzzle3GridManager>
    {
        public Puzzle3FxController(Puzzle3GridManager puzzle3GridManager) : base(puzzle3GridManager)
        {
        }

        public override FxProcessRender GetPuzzleFxProcessRender(FxProcess fxProcess)
        {
            if (fxProcess is RotatePuzzleFxProcess)
                return new PuzzleFxProcessRender<Puzzle3GridManager>(this, fxProcess);
            // Any other effect gets no puzzle render here.
            return null;
        }

        public override void Execute(FxProcess fxProcess)
        {
            if (fxProcess is RotatePuzzleFxProcess)
            {
                RotatePuzzleFxProcess process = fxProcess as RotatePuzzleFxProcess;

                GridManager.Rotate(process.TileCoord, process.DirectionChange);
                SoundManager.Instance.Play(DataBaseLib.SoundType.RoofingPolygonRotation);
            }
            else
            {
                // Effects other than rotations throw, naming their type.
                throw new Exception(string.Format("Unknown stateFxProcess {0}", fxProcess.GetType().Name.Envelope()));
            }

        }
    }
}
