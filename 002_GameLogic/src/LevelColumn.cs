using Utils;

namespace GameLogic
{
    /// <summary>
    /// Column axis of LevelGrid.
    /// </summary>
    public class LevelColumn : SetInfo1<LevelColumn>
    {
        public LevelColumn(int count) : base(count, 0)
        {
        }
    }
}
