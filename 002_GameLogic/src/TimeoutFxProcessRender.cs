/*
 * Adds up update time for a TimeoutFxProcess and flags itself for destruction once the sum reaches
 * Timeout; start and destroy do nothing.
 */
namespace GameLogic
{
    public class TimeoutFxProcessRender : FxProcessRender
    {
        private readonly TimeoutFxProcess TimeoutFxProcess;
        private float Time;

        public TimeoutFxProcessRender(TimeoutFxProcess stateFxProcess) : base(stateFxProcess)
        {
            TimeoutFxProcess = stateFxProcess;
        }

        public override void OnStartProcess()
        {
        }

        public override void OnUpdateProcess(float elapse)
        {
            Time += elapse;
            // With >=, a Timeout of 0 or less ends on the first update.
            if (Time >= TimeoutFxProcess.Timeout)
            {
                SetNeedDestroy();
            }
        }

        public override void OnDestroyProcess()
        {
        }
    }
}
