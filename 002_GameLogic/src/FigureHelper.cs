/*
 * Groups a colour's cells into side-connected figures with a depth-first flood fill. One visited
 * set is shared across the whole scan, so each cell of the colour lands in exactly one figure.
 */
using System.Collections.Generic;
using Utils;

namespace GameLogic
{
    public static class FigureHelper
    {
        /// <summary>
        /// These are the four side neighbours; cells that touch only at a corner do not join a
        /// figure.
        /// </summary>
        private static readonly IndexDelta2<LevelGrid>[] NearDelta =
        {
            new IndexDelta2<LevelGrid>(-1, 0),
            new IndexDelta2<LevelGrid>(1, 0),
            new IndexDelta2<LevelGrid>(0, -1),
            new IndexDelta2<LevelGrid>(0, 1)
        };

        /// <summary>
        /// Splits the cells of the colour into figures, each a set of cells joined through their
        /// sides; figures come in the order of their first cell, row by row.
        /// </summary>
        public static List<FigureProgress> GenerateFigure(LevelData levelData, Index1<LevelColorSlot> colorIndex)
        {
            var figureList = new List<FigureProgress>();
            var visited = new HashSet<Index2<LevelGrid>>();

            foreach (var startCellCoord in levelData.LevelGrid)
            {
                // visited.Add returns false for a cell an earlier figure already took, so that
                // cell does not start a new figure.
                if (levelData.Get(startCellCoord) != colorIndex || !visited.Add(startCellCoord))
                {
                    continue;
                }

                var cellCoordList = new List<Index2<LevelGrid>>();
                var stack = new Stack<Index2<LevelGrid>>();
                stack.Push(startCellCoord);
                while (stack.Count > 0)
                {
                    var cellCoord = stack.Pop();
                    // Within a figure, cells are listed in pop order, not in row order.
                    cellCoordList.Add(cellCoord);
                    foreach (var delta in NearDelta)
                    {
                        var nearCellCoord = cellCoord.Plus(delta);
                        // A neighbour is marked visited when it is pushed, not when it is popped,
                        // so it enters the stack at most once.
                        if (levelData.InRange(nearCellCoord) && levelData.Get(nearCellCoord) == colorIndex && visited.Add(nearCellCoord))
                        {
                            stack.Push(nearCellCoord);
                        }
                    }
                }
                figureList.Add(new FigureProgress(cellCoordList));
            }

            // The list is empty when no cell has the colour.
            return figureList;
        }
    }
}
