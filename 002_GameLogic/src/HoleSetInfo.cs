using Utils;

namespace GameLogic
{
    /// <summary>
    /// The holes of a sliding puzzle, with indices starting at 0.
    /// </summary>
    public class HoleSetInfo : SetInfo1<HoleSetInfo>
    {
        public HoleSetInfo(int count) : base(count, 0)
        {
        }
    }
}
