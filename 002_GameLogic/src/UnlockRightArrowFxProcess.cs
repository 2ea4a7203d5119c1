/*
 * Level-menu effect with no data that unlocks the right arrow.
 */
namespace GameLogic
{
    public class UnlockRightArrowFxProcess : FxProcess
    {
        public UnlockRightArrowFxProcess()
            : base(FxProcess.GroupType.LevelMenu)
        {
        }
    }
}
