/*
 * Turns queued effect processes into renders and spawns fireworks near the puzzle. A puzzle
 * subclass gets the first chance to supply a render. The fireworks, dummy and timeout processes
 * common to all puzzles are handled next, and any other process type throws. Fireworks is placed
 * relative to the grid manager's center object with a random offset, using a random source owned
 * by this controller.
 */
using System;
using UnityEngine;
using Utils;

namespace GameLogic
{
    public abstract class PuzzleFxController<TPuzzleGridManager> : FxController, IFireworkFxController
        where TPuzzleGridManager : IPuzzleGridManager
    {
        protected readonly TPuzzleGridManager GridManager;
        private readonly System.Random Random = new System.Random();

        protected PuzzleFxController(TPuzzleGridManager gridManager)
        {
            GridManager = gridManager;
        }

        public override FxProcessRender GetFxProcessRender(FxProcess fxProcess)
        {
            // A non-null result from the subclass wins, so a puzzle can also override the render
            // used for the shared process types below.
            FxProcessRender fxProcessRender = GetPuzzleFxProcessRender(fxProcess);
            if (fxProcessRender != null)
            {
                return fxProcessRender;
            }
            if (fxProcess is FireworksFxProcess)
            {
                return new FireworksFxProcessRender(this, fxProcess as FireworksFxProcess);
            }
            if (fxProcess is DummyFxProcess)
            {
                return new DummyFxProcessRender(fxProcess as DummyFxProcess);
            }
            if (fxProcess is TimeoutFxProcess)
            {
                return new TimeoutFxProcessRender(fxProcess as TimeoutFxProcess);
            }
            // Reaching here means no branch recognised the process; the message carries the
            // runtime type name.
            throw new Exception(string.Format("Unknown stateFxProcess {0}", fxProcess.GetType().Name.Envelope()));
        }

        public abstract FxProcessRender GetPuzzleFxProcessRender(FxProcess fxProcess);

        public IFxObject Fireworks(int type)
        {
            // The x and y offsets come from Interpolate over -3..3 and -2..2, and z is fixed at
            // -2, so each firework lands at a different spot around the grid center.
            Vector3 offset = new Vector3(Random.NextDouble().Interpolate(-3, 3), Random.NextDouble().Interpolate(-2, 2), -2);
            return F3DHelper.CreateFireworks(type, GridManager.GetCenterGameObject(), offset);
        }
    }
}
