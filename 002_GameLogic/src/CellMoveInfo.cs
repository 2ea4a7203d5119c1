/*
 * Bundles one level edit with the effect process that goes with it and a CheckBonus flag for
 * whoever consumes the move.
 */
using DataBaseLib;

namespace GameLogic
{
    public class CellMoveInfo
    {
        public LevelChangeset LevelChangeset;
        public FxProcess FxProcess;
        public bool CheckBonus;

        public CellMoveInfo(LevelChangeset levelChangeset, FxProcess fxProcess, bool checkBonus)
        {
            LevelChangeset = levelChangeset;
            FxProcess = fxProcess;
            CheckBonus = checkBonus;
        }
    }
}
