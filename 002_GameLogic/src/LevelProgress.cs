using System.Collections.Generic;
using System.Linq;
using DataBaseLib;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// A level being played: the cells opened, and per colour slot the row and column groups, the
    /// figures and the cells dotted or marked as mistakes, with the selected colour and click mode.
    /// A cell is known for a colour once it is opened or dotted in that colour.
    /// </summary>
    public class LevelProgress
    {
        public readonly LevelData LevelData;
        public readonly LevelNumber LevelNumber;
        public readonly GameplayMode GameplayMode;

        public readonly Array1<LevelColorSlot, ColorProgress> ColorProgressList;
        public readonly Array2<LevelGrid, bool> CellOpened;

        /// <summary>
        /// When a line's groups are all opened, its other cells get dots in the line's colour.
        /// </summary>
        private readonly bool AutoDot;
        private readonly IMosaicProfileManager ProfileManager;

        public Index1<LevelColorSlot> SelectedColorIndex { get; set; }
        public ClickMode ClickMode { get; set; }

        /// <summary>
        /// The mistakes made since the start.
        /// </summary>
        public int MistakeCount { get; set; }

        /// <summary>
        /// bonuses and dataBase are for the screen that plays the level; the rules here do not
        /// read them.
        /// </summary>
        public LevelProgress(LevelData levelData, LevelNumber levelNumber, Dictionary<BonusType, BonusLevelType> bonuses, bool autoDot,
            GameplayMode gameplayMode, IMosaicProfileManager profileManager, DataBase dataBase)
        {
            LevelData = levelData;
            LevelNumber = levelNumber;
            AutoDot = autoDot;
            GameplayMode = gameplayMode;
            ProfileManager = profileManager;

            CellOpened = new Array2<LevelGrid, bool>(levelData.LevelGrid);
            ColorProgressList = new Array1<LevelColorSlot, ColorProgress>(SetInfoHelper.LevelColorSlot);
            foreach (var colorIndex in ColorProgressList.TraverseIndex())
            {
                var colorProgress = new ColorProgress(colorIndex, levelData.LevelGrid, levelData);
                foreach (var rowProgress in colorProgress.RowProgressList)
                {
                    FillGroup(rowProgress, new RowCellInfo(rowProgress.Index, colorIndex, this), colorIndex);
                }
                foreach (var columnProgress in colorProgress.ColumnProgressList)
                {
                    FillGroup(columnProgress, new ColumnCellInfo(columnProgress.Index, colorIndex, this), colorIndex);
                }
                ColorProgressList.Set(colorIndex, colorProgress);
            }

            Restart();
        }

        /// <summary>
        /// True when every coloured cell is opened.
        /// </summary>
        public bool Completed
        {
            get
            {
                return ColorProgressList.All(c => c.Completed);
            }
        }

        public bool IsUnknown(Index2<LevelGrid> cellCoord, Index1<LevelColorSlot> colorIndex)
        {
            return !CellOpened.Get(cellCoord) && !ColorProgressList.Get(colorIndex).CellDot.Get(cellCoord);
        }

        /// <summary>
        /// A bonus aimed at the cell can change it: the cell is in the grid and not opened.
        /// </summary>
        public bool BonusAffectOnCell(Index2<LevelGrid> cellCoord)
        {
            return LevelData.InRange(cellCoord) && !CellOpened.Get(cellCoord);
        }

        /// <summary>
        /// Plays the move as a player would, one step a call: select the move's colour, then its
        /// click mode, then click the cell. First is true once the cell is clicked; Second lists
        /// the changes the call made.
        /// </summary>
        public (bool First, List<LevelChangeset> Second) MakeMove(BotMove botMove)
        {
            var levelChangesetList = new List<LevelChangeset>();

            if (SelectedColorIndex != botMove.ColorIndex)
            {
                SelectedColorIndex = botMove.ColorIndex;
                return (false, levelChangesetList);
            }

            if (ClickMode != botMove.ClickMode)
            {
                ClickMode = botMove.ClickMode;
                return (false, levelChangesetList);
            }

            Click(botMove.CellCoord, levelChangesetList);
            return (true, levelChangesetList);
        }

        /// <summary>
        /// Closes every cell and clears every mark; the first colour and colour mode are selected.
        /// </summary>
        public void Restart()
        {
            foreach (var cellCoord in LevelData.LevelGrid)
            {
                CellOpened.Set(cellCoord, false);
            }

            foreach (var colorProgress in ColorProgressList)
            {
                foreach (var cellCoord in LevelData.LevelGrid)
                {
                    colorProgress.CellDot.Set(cellCoord, false);
                    colorProgress.CellMistake.Set(cellCoord, false);
                }
                foreach (var rowProgress in colorProgress.RowProgressList)
                {
                    rowProgress.Completed = false;
                }
                foreach (var columnProgress in colorProgress.ColumnProgressList)
                {
                    columnProgress.Completed = false;
                }
            }

            // Lines without groups count as completed from the start, which dots them.
            var levelChangesetList = new List<LevelChangeset>();
            foreach (var colorProgress in ColorProgressList)
            {
                foreach (var rowProgress in colorProgress.RowProgressList)
                {
                    RefreshLine(rowProgress, new RowCellInfo(rowProgress.Index, colorProgress.ColorIndex, this), colorProgress.ColorIndex, levelChangesetList);
                }
                foreach (var columnProgress in colorProgress.ColumnProgressList)
                {
                    RefreshLine(columnProgress, new ColumnCellInfo(columnProgress.Index, colorProgress.ColorIndex, this), colorProgress.ColorIndex, levelChangesetList);
                }
                RefreshColor(colorProgress);
            }

            SelectedColorIndex = ColorProgressList.SetInfo.MinIndex;
            ClickMode = ClickMode.SetColor;
            MistakeCount = 0;
        }

        /// <summary>
        /// Applies changes made outside a move, such as a bonus's, and gives them back with the
        /// dots they bring.
        /// </summary>
        public List<LevelChangeset> Apply(IEnumerable<LevelChangeset> levelChangesetList)
        {
            var resultList = new List<LevelChangeset>();
            foreach (var levelChangeset in levelChangesetList)
            {
                Apply(levelChangeset, resultList);
            }
            return resultList;
        }

        /// <summary>
        /// A known cell is left as it is, except that colour may still be tried on a dotted cell.
        /// A colour on a cell of another colour dots it instead and is a mistake. A dot on a cell of
        /// the selected colour is placed too; outside expert mode it is marked and counted as a
        /// mistake at once.
        /// </summary>
        private void Click(Index2<LevelGrid> cellCoord, List<LevelChangeset> levelChangesetList)
        {
            if (CellOpened.Get(cellCoord))
            {
                return;
            }

            var dotted = ColorProgressList.Get(SelectedColorIndex).CellDot.Get(cellCoord);
            var rightColor = LevelData.Get(cellCoord) == SelectedColorIndex;

            switch (ClickMode)
            {
                case ClickMode.SetColor:
                    if (rightColor)
                    {
                        Apply(LevelChangeset.SetColor(cellCoord), levelChangesetList);
                    }
                    else
                    {
                        if (!dotted)
                        {
                            Apply(LevelChangeset.SetDot(cellCoord, SelectedColorIndex), levelChangesetList);
                        }
                        MistakeCount++;
                        ProfileManager.AddMistake(LevelNumber);
                    }
                    break;
                case ClickMode.SetDot:
                    if (dotted)
                    {
                        return;
                    }
                    Apply(LevelChangeset.SetDot(cellCoord, SelectedColorIndex), levelChangesetList);
                    if (rightColor && GameplayMode != GameplayMode.Expert)
                    {
                        Apply(LevelChangeset.SetMistake(cellCoord, SelectedColorIndex), levelChangesetList);
                        MistakeCount++;
                        ProfileManager.AddMistake(LevelNumber);
                    }
                    break;
                default:
                    throw new ImpossibleCaseException();
            }
        }

        /// <summary>
        /// Applies one change and adds it to the list, with the dots it brings when it completes a
        /// line.
        /// </summary>
        private void Apply(LevelChangeset levelChangeset, List<LevelChangeset> levelChangesetList)
        {
            levelChangesetList.Add(levelChangeset);
            var cellCoord = levelChangeset.CellCoord;

            switch (levelChangeset.Type)
            {
                case LevelChangeset.ChangeType.SetColor:
                    CellOpened.Set(cellCoord, true);
                    RefreshCell(cellCoord, levelChangesetList);
                    break;
                case LevelChangeset.ChangeType.RemoveColor:
                    CellOpened.Set(cellCoord, false);
                    RefreshCell(cellCoord, levelChangesetList);
                    break;
                case LevelChangeset.ChangeType.SetDot:
                    ColorProgressList.Get(levelChangeset.ColorIndex).CellDot.Set(cellCoord, true);
                    break;
                case LevelChangeset.ChangeType.RemoveDot:
                    ColorProgressList.Get(levelChangeset.ColorIndex).CellDot.Set(cellCoord, false);
                    ColorProgressList.Get(levelChangeset.ColorIndex).CellMistake.Set(cellCoord, false);
                    break;
                case LevelChangeset.ChangeType.SetMistake:
                    ColorProgressList.Get(levelChangeset.ColorIndex).CellMistake.Set(cellCoord, true);
                    break;
                default:
                    throw new ImpossibleCaseException();
            }
        }

        /// <summary>
        /// Opening or closing a cell only changes the groups of its own colour, in its row and its
        /// column.
        /// </summary>
        private void RefreshCell(Index2<LevelGrid> cellCoord, List<LevelChangeset> levelChangesetList)
        {
            var colorIndex = LevelData.Get(cellCoord);
            if (colorIndex == LevelColorSlot.EmptyColor())
            {
                return;
            }

            var colorProgress = ColorProgressList.Get(colorIndex);
            var row = new Index1<LevelRow>(cellCoord.Row);
            var column = new Index1<LevelColumn>(cellCoord.Column);
            RefreshLine(colorProgress.RowProgressList.Get(row), new RowCellInfo(row, colorIndex, this), colorIndex, levelChangesetList);
            RefreshLine(colorProgress.ColumnProgressList.Get(column), new ColumnCellInfo(column, colorIndex, this), colorIndex, levelChangesetList);
            RefreshColor(colorProgress);
        }

        private void RefreshLine<T>(LineProgress<T> lineProgress, LineCellInfo lineCellInfo, Index1<LevelColorSlot> colorIndex, List<LevelChangeset> levelChangesetList)
        {
            foreach (var groupProgress in lineProgress.GroupProgressList)
            {
                groupProgress.Completed = Helper.Traverse(groupProgress.Count).All(i => CellOpened.Get(lineCellInfo.GetCellCoord(groupProgress.TruePosition + i)));
            }

            var completed = lineProgress.GroupProgressList.All(g => g.Completed);
            if (completed && !lineProgress.Completed && AutoDot)
            {
                foreach (var position in Helper.Traverse(lineProgress.Length))
                {
                    if (lineCellInfo.CellUnknown(position))
                    {
                        Apply(LevelChangeset.SetDot(lineCellInfo.GetCellCoord(position), colorIndex), levelChangesetList);
                    }
                }
            }
            lineProgress.Completed = completed;
        }

        private void RefreshColor(ColorProgress colorProgress)
        {
            foreach (var figureProgress in colorProgress.FigureProgressList)
            {
                figureProgress.Completed = figureProgress.CellCoordList.All(CellOpened.Get);
            }
            colorProgress.Completed = colorProgress.RowProgressList.All(r => r.Completed);
        }

        /// <summary>
        /// Each run of cells of the colour along the line becomes a group.
        /// </summary>
        private void FillGroup<T>(LineProgress<T> lineProgress, LineCellInfo lineCellInfo, Index1<LevelColorSlot> colorIndex)
        {
            var position = 0;
            while (position < lineProgress.Length)
            {
                var count = 0;
                while (position + count < lineProgress.Length && LevelData.Get(lineCellInfo.GetCellCoord(position + count)) == colorIndex)
                {
                    count++;
                }

                if (count > 0)
                {
                    lineProgress.GroupProgressList.Add(new GroupProgress(lineProgress.LineType, lineProgress.Index.Value, position, count));
                    position += count;
                }
                else
                {
                    position++;
                }
            }
        }
    }
}
