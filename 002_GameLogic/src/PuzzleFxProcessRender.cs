/*
 * Gives a puzzle effect process a fixed half-second slot in the effect queue. When the process
 * starts, it hands the process to the owning controller's Execute. It then counts elapsed time and
 * asks to be destroyed once more than 0.5 s has passed.
 */
using UnityEngine;

namespace GameLogic
{
    public class PuzzleFxProcessRender<TPuzzleGridManager> : FxProcessRender
        where TPuzzleGridManager : IPuzzleGridManager
    {
        private const float Duration = 0.5f;
        private readonly PuzzleFxController<TPuzzleGridManager> PuzzleFxController;
        private float Time;

        public PuzzleFxProcessRender(PuzzleFxController<TPuzzleGridManager> puzzleFxController, FxProcess stateFxProcess)
            : base(stateFxProcess)
        {
            PuzzleFxController = puzzleFxController;
        }

        public override void OnStartProcess()
        {
            PuzzleFxController.Execute(StateFxProcess);
        }

        public override void OnUpdateProcess(float elapse)
        {
            Time += elapse;
            // The comparison is strict: with 0.25 s steps, the second update reaches exactly 0.5,
            // which is not greater, so destruction is requested on the third update.
            if (Time > Duration)
            {
                SetNeedDestroy();
            }
        }

        public override void OnDestroyProcess() { }
    }
}
