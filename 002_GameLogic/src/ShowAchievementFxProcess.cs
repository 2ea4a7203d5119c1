/*
 * Level-menu effect data naming the one achievement to show, played by
 * ShowAchievementFxProcessRender.
 */
using Utils;

namespace GameLogic
{
    public class ShowAchievementFxProcess : FxProcess
    {
        public readonly Index1<AchievementSet> AchievementIndex;

        public ShowAchievementFxProcess(Index1<AchievementSet> achievementIndex)
            : base(FxProcess.GroupType.LevelMenu)
        {
            AchievementIndex = achievementIndex;
        }
    }
}
