using Utils;

namespace GameLogic
{
    /// <summary>
    /// The achievements, with indices starting at 0 (AchievementTable's Index).
    /// </summary>
    public class AchievementSet : SetInfo1<AchievementSet>
    {
        public AchievementSet(int count) : base(count, 0)
        {
        }
    }
}
