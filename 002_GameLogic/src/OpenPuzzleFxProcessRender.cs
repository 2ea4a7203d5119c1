/*
 * Plays an open effect. When it starts, it opens the single tile at the effect's TilePosition
 * through the controller, which turns the tile face up and plays a sound. It then marks itself for
 * destruction right away, because nothing remains to update.
 */
using Utils;

namespace GameLogic
{
    public class OpenPuzzleFxProcessRender : FxProcessRender
    {
        private readonly OpenPuzzleFxProcess OpenPuzzleStateFxProcess;

        private readonly Puzzle2FxController FxController;

        public OpenPuzzleFxProcessRender(Puzzle2FxController fxController, OpenPuzzleFxProcess stateFxProcess) : base(stateFxProcess)
        {
            FxController = fxController;
            OpenPuzzleStateFxProcess = stateFxProcess;
        }

        public override void OnStartProcess()
        {
            FxController.OpenTile(OpenPuzzleStateFxProcess.TilePosition);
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
