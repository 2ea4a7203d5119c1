/*
 * Holds the solving progress for one color slot of a level. It keeps dot and mistake flags for
 * every cell of the grid, one progress line for each row and each column, the figures for that
 * color, and a completed flag.
 */
using System.Collections.Generic;
using DataBaseLib;
using Utils;

namespace GameLogic
{
    public class ColorProgress
    {
        public readonly Index1<LevelColorSlot> ColorIndex;
        public readonly List<FigureProgress> FigureProgressList;

        public readonly Array1<LevelRow, LineProgress<LevelRow>> RowProgressList;
        public readonly Array1<LevelColumn, LineProgress<LevelColumn>> ColumnProgressList;

        public readonly Array2<LevelGrid, bool> CellDot;
        public readonly Array2<LevelGrid, bool> CellMistake;

        public bool Completed;

        public ColorProgress(Index1<LevelColorSlot> colorIndex, LevelGrid levelGrid, LevelData levelData)
        {
            ColorIndex = colorIndex;
            CellDot = new Array2<LevelGrid, bool>(levelGrid);
            CellMistake = new Array2<LevelGrid, bool>(levelGrid);

            RowProgressList = new Array1<LevelRow, LineProgress<LevelRow>>(levelGrid.LevelRow);
            foreach (var rowIndex in RowProgressList.TraverseIndex())
            {
                // Each row's progress spans as many cells as the grid has columns, and each
                // column's progress spans as many cells as it has rows.
                RowProgressList.Set(rowIndex, new LineProgress<LevelRow>(LineType.Row, rowIndex, levelGrid.LevelColumn.Count));
            }

            ColumnProgressList = new Array1<LevelColumn, LineProgress<LevelColumn>>(levelGrid.LevelColumn);
            foreach (var columnIndex in ColumnProgressList.TraverseIndex())
            {
                ColumnProgressList.Set(columnIndex, new LineProgress<LevelColumn>(LineType.Column, columnIndex, levelGrid.LevelRow.Count));
            }

            // The figure list is generated by FigureHelper from the level data and this color
            // index.
            FigureProgressList = FigureHelper.GenerateFigure(levelData, colorIndex);
        }
    }
}
