/*
 * Two-axis set whose first axis is a RealRow and second a RealColumn. Each axis is built with the
 * matching count and start index and is reached through its own projector.
 */
using Utils;

namespace GameLogic
{
    public class RealCoord : SetInfo2<RealCoord>
    {
        public readonly Projector1<RealCoord, RealRow> Projector1;
        public readonly Projector2<RealCoord, RealColumn> Projector2;

        public RealCoord(int count1, int count2, int startIndex1 = 0, int startIndex2 = 0) : base(count1, count2, startIndex1, startIndex2)
        {
            Projector1 = new Projector1<RealCoord, RealRow>(new RealRow(count1, startIndex1));
            Projector2 = new Projector2<RealCoord, RealColumn>(new RealColumn(count2, startIndex2));
        }

        public Index2<RealCoord> GetIndex(Index1<RealRow> row, Index1<RealColumn> column)
        {
            return new Index2<RealCoord>(row.Value, column.Value);
        }

        /// <summary>
        /// Splits the index into row and column, passes each through its axis set's Mod, and
        /// rebuilds an index from the two results.
        /// </summary>
        public Index2<RealCoord> Mod(Index2<RealCoord> index)
        {
            var row = Projector1.SetInfo.Mod(Projector1.GetProj(index));
            var column = Projector2.SetInfo.Mod(Projector2.GetProj(index));
            return GetIndex(row, column);
        }
    }
}
