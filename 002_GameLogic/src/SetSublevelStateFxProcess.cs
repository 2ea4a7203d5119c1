/*
 * Level-menu effect data: the sublevel whose box changes and the new state it gets, played by
 * SetSublevelStateFxProcessRender.
 */
using UnityEngine;
using DataBaseLib;

namespace GameLogic
{
    public class SetSublevelStateFxProcess : FxProcess
    {
        public readonly LevelNumber LevelNumber;
        public readonly SublevelStateType StateType;

        public SetSublevelStateFxProcess(LevelNumber levelNumber, SublevelStateType stateType)
            : base(FxProcess.GroupType.LevelMenu)
        {
            LevelNumber = levelNumber;
            StateType = stateType;
        }
    }
}
