/*
 * Two-axis set whose two counts are row and column, both starting at zero.
 */
using Utils;

namespace GameLogic
{
    public class RightCoord : SetInfo2<RightCoord>
    {
        public RightCoord(int row, int column) : base(row, column, 0, 0)
        {
        }
    }
}
