/*
 * Renders a DummyFxProcess by asking to be destroyed as soon as it starts; its update and destroy
 * steps do nothing.
 */
namespace GameLogic
{
    public class DummyFxProcessRender : FxProcessRender
    {
        public DummyFxProcessRender(DummyFxProcess stateFxProcess) : base(stateFxProcess)
        {
        }

        public override void OnStartProcess()
        {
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
