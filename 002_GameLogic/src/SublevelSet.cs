/*
 * Declares SublevelSet, passing 8 and 1 to SetInfo1 by default, or a given count and 1.
 */
using Utils;

namespace GameLogic
{
    public class SublevelSet : SetInfo1<SublevelSet>
    {
        public SublevelSet() : base(8, 1)
        {
        }

        public SublevelSet(int count) : base(count, 1)
        {
        }
    }
}
