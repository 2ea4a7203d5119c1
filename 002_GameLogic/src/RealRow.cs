/*
 * One-axis set for rows, defined by a count and a start index.
 */
using Utils;

namespace GameLogic
{
    public class RealRow : SetInfo1<RealRow>
    {
        public RealRow(int count, int startIndex = 0) : base(count, startIndex)
        {
        }
    }
}
