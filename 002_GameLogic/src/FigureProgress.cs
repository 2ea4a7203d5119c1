using System.Collections.Generic;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// A figure: cells of one colour joined side by side. Completed once all of them are opened.
    /// </summary>
    public class FigureProgress
    {
        public readonly List<Index2<LevelGrid>> CellCoordList;
        public bool Completed;

        public FigureProgress(List<Index2<LevelGrid>> cellCoordList)
        {
            CellCoordList = cellCoordList;
        }
    }
}
