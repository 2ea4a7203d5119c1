namespace GameLogic
{
    /// <summary>
    /// Plays one process. Finish lets the processes that wait for it start while it keeps playing;
    /// SetNeedDestroy ends it (and finishes its process too).
    /// </summary>
    public abstract class FxProcessRender
    {
        protected readonly FxProcess StateFxProcess;

        protected FxProcessRender(FxProcess stateFxProcess)
        {
            StateFxProcess = stateFxProcess;
        }

        public bool NeedDestroy { get; private set; }

        public abstract void OnStartProcess();

        public abstract void OnUpdateProcess(float elapse);

        public abstract void OnDestroyProcess();

        protected void Finish()
        {
            StateFxProcess.Finish();
        }

        protected void SetNeedDestroy()
        {
            NeedDestroy = true;
            Finish();
        }
    }
}
