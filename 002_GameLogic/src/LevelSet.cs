using Utils;

namespace GameLogic
{
    /// <summary>
    /// The level sets, numbered from 1 like the sublevels inside each of them.
    /// </summary>
    public class LevelSet : SetInfo1<LevelSet>
    {
        public LevelSet(int count) : base(count, 1)
        {
        }
    }
}
