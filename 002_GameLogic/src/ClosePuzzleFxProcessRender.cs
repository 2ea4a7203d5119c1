/*
 * Plays a close effect. When it starts, it closes every tile in the effect's list through the
 * controller, which turns each tile face down and plays a sound. It then marks itself for
 * destruction at once, since it has no per-frame work.
 */
using Utils;

namespace GameLogic
{
    public class ClosePuzzleFxProcessRender : FxProcessRender
    {
        private readonly ClosePuzzleFxProcess ClosePuzzleStateFxProcess;

        private readonly Puzzle2FxController FxController;

        public ClosePuzzleFxProcessRender(Puzzle2FxController fxController,ClosePuzzleFxProcess stateFxProcess) : base(stateFxProcess)
        {
            FxController = fxController;
            ClosePuzzleStateFxProcess = stateFxProcess;
        }

        public override void OnStartProcess()
        {
            foreach (var coord in ClosePuzzleStateFxProcess.TilePositionList)
            {
                FxController.CloseTile(coord);
            }
            SetNeedDestroy();
        }

        public override void OnUpdateProcess(float elapse)
        {
        }

        public override void OnDestroyProcess()
        {
        }
    }
}
