/*
 * One-axis set for columns, defined by a count and a start index.
 */
using Utils;

namespace GameLogic
{
    public class RealColumn : SetInfo1<RealColumn>
    {
        public RealColumn(int count, int startIndex = 0) : base(count, startIndex)
        {
        }
    }
}
