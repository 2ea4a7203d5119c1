/*
 * Tracks the charge of one bonus as a Progress value that OnUpdate raises over time and caps at 1,
 * where 1 means available. The Clone methods return new states with the same type, level and fill
 * time but with a full, empty or shifted progress.
 */
using DataBaseLib;

namespace GameLogic
{
    public class BonusState
    {
        public readonly int TotalFillTimeSecond;
        public readonly BonusType BonusType;

        public BonusLevelType BonusLevelType;

        public BonusState(BonusType bonusType, BonusLevelType bonusLevelType, float progress, int totalFillTimeSecond)
        {
            Progress = progress;
            BonusType = bonusType;
            BonusLevelType = bonusLevelType;
            TotalFillTimeSecond = totalFillTimeSecond;
        }

        public float Progress
        {
            get;
            private set;
        }

        public bool IsAvailable()
        {
            return Progress >= 1f;
        }

        public void OnUpdate(float elapse)
        {
            // Progress rises by elapse divided by the total fill time. With a fill time of 10
            // seconds, a 0.5 second frame adds 0.05.
            Progress += elapse / TotalFillTimeSecond;

            if (Progress > 1f)
            {
                Progress = 1f;
            }
        }

        public BonusState CloneFill()
        {
            return new BonusState(BonusType, BonusLevelType, 1f, TotalFillTimeSecond);
        }

        public BonusState CloneEmpty()
        {
            return new BonusState(BonusType, BonusLevelType, 0f, TotalFillTimeSecond);
        }

        /// <summary>
        /// Unlike OnUpdate, this sum is not capped, so the clone can hold progress above 1 or below
        /// 0.
        /// </summary>
        public BonusState CloneAdd(float delta)
        {
            return new BonusState(BonusType, BonusLevelType, Progress + delta, TotalFillTimeSecond);
        }
    }
}
