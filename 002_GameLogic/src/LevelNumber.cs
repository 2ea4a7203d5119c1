using Utils;

namespace GameLogic
{
    /// <summary>
    /// A level's place: its level set and the sublevel inside it. Ordered by level set, then by
    /// sublevel.
    /// </summary>
    public struct LevelNumber : ICompare<LevelNumber>
    {
        public readonly Index1<LevelSet> Level;
        public readonly Index1<SublevelSet> Sublevel;

        public LevelNumber(Index1<LevelSet> level, Index1<SublevelSet> sublevel)
        {
            Level = level;
            Sublevel = sublevel;
        }

        public CompareResult Compare(LevelNumber other)
        {
            var result = Level.Compare(other.Level);
            if (result != CompareResult.Equal)
            {
                return result;
            }
            return Sublevel.Compare(other.Sublevel);
        }
    }
}
