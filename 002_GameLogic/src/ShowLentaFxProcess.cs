/*
 * Level-menu effect data for stars on one sublevel box: the star counts before and after, which
 * the render uses to choose the stars that sparkle.
 */
using UnityEngine;
using Utils;

namespace GameLogic
{
    public class ShowLentaFxProcess : FxProcess
    {
        public readonly LevelNumber LevelNumber;
        public readonly int StarOldCount;
        public readonly int StarNewCount;

        public ShowLentaFxProcess(LevelNumber levelNumber, int starOldCount, int starNewCount)
            : base(FxProcess.GroupType.LevelMenu)
        {
            LevelNumber = levelNumber;
            StarOldCount = starOldCount;
            StarNewCount = starNewCount;
        }
    }
}
