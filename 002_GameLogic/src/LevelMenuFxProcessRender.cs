namespace GameLogic
{
    /// <summary>
    /// Base of the level menu's effect renders.
    /// </summary>
    public abstract class LevelMenuFxProcessRender : FxProcessRender
    {
        protected readonly ILevelMenuFxController LevelMenuFxController;

        protected LevelMenuFxProcessRender(ILevelMenuFxController levelMenuFxController, FxProcess stateFxProcess) : base(stateFxProcess)
        {
            LevelMenuFxController = levelMenuFxController;
        }
    }
}
