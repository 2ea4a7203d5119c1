using Utils;

namespace GameLogic
{
    /// <summary>
    /// Row axis of LevelGrid.
    /// </summary>
    public class LevelRow : SetInfo1<LevelRow>
    {
        public LevelRow(int count) : base(count, 0)
        {
        }
    }
}
