using System.Collections.Generic;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// Result of a line solver run: passes made, whether the picture was completed, the log, the
    /// group limit check and, per colour slot, the cells left unknown.
    /// </summary>
    public class LevelCheck
    {
        public readonly int IterationCount;
        public readonly bool Completeness;
        public readonly string Log;
        public readonly bool GroupCheckResult;
        public readonly Dictionary<Index1<LevelColorSlot>, List<Index2<LevelGrid>>> UnknownCellDict;

        public LevelCheck(int iterationCount, bool completeness, string log, bool groupCheckResult, Dictionary<Index1<LevelColorSlot>, List<Index2<LevelGrid>>> unknownCellDict)
        {
            IterationCount = iterationCount;
            Completeness = completeness;
            Log = log;
            GroupCheckResult = groupCheckResult;
            UnknownCellDict = unknownCellDict;
        }
    }
}
