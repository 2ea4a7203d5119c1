/*
 * Level-menu effect with no data that announces the main levels are complete.
 */
using UnityEngine;
using DataBaseLib;

namespace GameLogic
{
    public class ShowMainLevelsCompleteFxProcess : FxProcess
    {
        public ShowMainLevelsCompleteFxProcess()
            : base(FxProcess.GroupType.LevelMenu)
        {
        }
    }
}
