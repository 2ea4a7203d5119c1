/*
 * Solves a level line by line, nonogram style, to check whether it can be completed. Each pass
 * finds, for every unfinished row and column of a colour, the leftmost and rightmost placement of
 * each group that fits the known cells. Cells covered by both placements get the colour, and cells
 * that no group can reach get a dot. MakeIteration gathers these moves from the current state
 * before applying them through LevelProgress, and passes repeat until one yields no move.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataBaseLib;
using Utils;
using CompareHelper = Utils.CompareHelper;
using Helper = Utils.Helper;

namespace GameLogic
{
	public class BotController
	{
		private readonly LevelProgress LevelProgress;

		public BotController( LevelProgress levelProgress)
		{
			LevelProgress = levelProgress;
		}

		public static LevelCheck CheckLevel( LevelData levelData, LevelNumber levelNumber, GameplayMode gameplayMode, out LevelProgress levelProgress, DataBaseLib.DataBase dataBase, bool separateColor)
		{
			var bonuses = new Dictionary<BonusType, BonusLevelType>
			{
				{ BonusType.OpenCell, BonusLevelType.Level1 },
				{ BonusType.OpenRow, BonusLevelType.Level1 },
				{ BonusType.OpenColumn, BonusLevelType.Level1 },
				{ BonusType.OpenArea, BonusLevelType.Level1 },
				{ BonusType.CheckErrors, BonusLevelType.Level1 }
			};

			// Five bonus types are set to Level1; the out parameter hands this progress to the
			// caller so it can inspect the state the solver leaves.
			levelProgress = new LevelProgress(levelData, levelNumber, bonuses, true, gameplayMode, new FakeMosaicProfileManager(), dataBase);
			var botController = new BotController( levelProgress);

			return separateColor ? botController.AutoCompleteSeparateColor() : botController.AutoComplete();
		}


		public LevelCheck AutoComplete()
		{
			// Counts every pass including the final one that makes no move: two productive passes
			// give 3.
			var iteration = 0;
			bool iterate;
			do
			{
				iteration++;
				iterate = MakeIteration(CalcIteration);
			} while (iterate);

			string log = null;
			bool groupCheckResult;
			CheckMaxGroup(ref log, out groupCheckResult);

			// One list per colour, even when empty, holding the cells the solver could not decide.
			var unknownCells = new Dictionary<Index1<LevelColorSlot>, List<Index2<LevelGrid>>>();

			foreach (var colorProgress in LevelProgress.ColorProgressList)
			{
				var colorIndex = colorProgress.ColorIndex;
				unknownCells.Add(colorIndex, new List<Index2<LevelGrid>>());

				foreach (var cell in LevelProgress.LevelData.LevelGrid)
				{
					if (LevelProgress.IsUnknown(cell, colorIndex))
					{
						unknownCells[colorIndex].Add(cell);
					}
				}
			}

			return new LevelCheck(iteration, LevelProgress.Completed, log, groupCheckResult, unknownCells);
		}

		/// <summary>
		/// Sets groupCheckResult to false when any row or column of any colour has more than 6
		/// groups; unfinished lines are only logged and do not affect it.
		/// </summary>
		private void CheckMaxGroup(ref string log, out bool groupCheckResult)
		{
			groupCheckResult = true;
			var unknownCount = 0;
			foreach (var colorProgressWithIndex in LevelProgress.ColorProgressList.TraverseWithIndex())
			{
				var colorIndex = colorProgressWithIndex.Index;
				var colorProgress = colorProgressWithIndex.Object;

				foreach (var rowProgress in colorProgress.RowProgressList)
				{
					if (rowProgress.GroupProgressList.Count > 6)
					{
						groupCheckResult = false;
						log += string.Format("ERROR: Row = {0}, SetColor = {1}, Group count = {2} \n", rowProgress.Index.Value + 1, colorIndex.Value + 1, rowProgress.GroupProgressList.Count);
					}

					if (!rowProgress.Completed)
					{
						log += string.Format("ERROR: Row not completed. Row = {0}, SetColor = {1}\n", rowProgress.Index.Value + 1, colorIndex.Value + 1);
					}
				}
				foreach (var columnProgress in colorProgress.ColumnProgressList)
				{
					if (columnProgress.GroupProgressList.Count > 6)
					{
						groupCheckResult = false;
						log += string.Format("ERROR: Column = {0}, SetColor = {1}, Group count = {2} \n", columnProgress.Index.Value + 1, colorIndex.Value + 1, columnProgress.GroupProgressList.Count);
					}

					if (!columnProgress.Completed)
					{
						log += string.Format("ERROR: Column not completed. Column = {0}, SetColor = {1}\n", columnProgress.Index.Value + 1, colorIndex.Value + 1);
					}
				}


				foreach (var cell in LevelProgress.LevelData.LevelGrid)
				{
					if (LevelProgress.IsUnknown(cell, colorIndex))
					{
						unknownCount++;
					}
				}

			}

			// Unknown cells are summed over all colours, so 0 means every cell was decided; if the
			// level still reports not completed, the cell state and line state disagree.
			if (unknownCount == 0 && !LevelProgress.Completed)
			{
				throw new Exception("Level completed but line not completed");
			}

			log += string.Format("ERROR: Unknown cell count. Count = {0}\n", unknownCount);
		}

		/// <summary>
		/// Solves each colour on its own, using only that colour's lines, and records its result
		/// before restarting the progress for the next colour; the iteration count accumulates over
		/// all colours.
		/// </summary>
		public LevelCheck AutoCompleteSeparateColor()
		{
			var iteration = 0;
			string log = null;
			bool allCompleted = true;
			var unknownCells = new Dictionary<Index1<LevelColorSlot>, List<Index2<LevelGrid>>>();

			foreach (var colorProgress in LevelProgress.ColorProgressList)
			{
				unknownCells.Add(colorProgress.ColorIndex, new List<Index2<LevelGrid>>());
				var currentColorProgress = colorProgress;
				bool iterate;
				do
				{
					iteration++;
					iterate = MakeIteration(list => CalcIterationColor(list, currentColorProgress));
				} while (iterate);

				log += string.Format("color {0} {1}\n", colorProgress.ColorIndex, colorProgress.Completed);
				if (!colorProgress.Completed)
				{
					allCompleted = false;
				}
				foreach (var cell in LevelProgress.LevelData.LevelGrid)
				{
					if (LevelProgress.IsUnknown(cell, colorProgress.ColorIndex))
					{
						unknownCells[colorProgress.ColorIndex].Add(cell);
					}
				}
				// Clears this colour's moves so the next colour starts from the initial grid;
				// CheckMaxGroup below therefore sees the progress as it is after the last restart.
				LevelProgress.Restart();
			}
			bool groupCheckResult;
			CheckMaxGroup(ref log, out groupCheckResult);
			return new LevelCheck(iteration, allCompleted, log,groupCheckResult, unknownCells);
		}

		public void CalcIteration(List<BotMove> list)
		{
			foreach (var colorProgress in LevelProgress.ColorProgressList)
			{
				CalcIterationColor(list, colorProgress);
			}
		}

		public void CalcIterationColor(List<BotMove> list, ColorProgress colorProgress)
		{
			foreach (var rowProgress in colorProgress.RowProgressList)
			{
				if (!rowProgress.Completed)
				{
					var rowMoveList = CalcRow(colorProgress.ColorIndex, rowProgress.Index);
					list.AddRange(rowMoveList);
				}
			}

			foreach (var columnProgress in colorProgress.ColumnProgressList)
			{
				if (!columnProgress.Completed)
				{
					var columnMoveList = CalcColumn(colorProgress.ColorIndex, columnProgress.Index);
					list.AddRange(columnMoveList);
				}
			}
		}

		/// <summary>
		/// All moves are collected from the current state before any is applied, so a cell unknown
		/// in both its row and its column can appear twice. Returns true if the list was non-empty,
		/// which keeps the solving loops going.
		/// </summary>
		public bool MakeIteration(Action<List<BotMove>> calcIterationFunc)
		{
			var change = false;
			var list = new List<BotMove>();
			calcIterationFunc.Invoke(list);
			foreach (var botMove in list)
			{
				bool botShouldFinish;
				// Repeats the same move until the first item of MakeMove's result is true.
				do
				{
					var result = LevelProgress.MakeMove(botMove);
					botShouldFinish = result.First;
				} while (!botShouldFinish);
				change = true;
			}
			return change;
		}

		public List<BotMove> CalcRow(Index1<LevelColorSlot> colorIndex, Index1<LevelRow> row)
		{
			return CalcLine(colorIndex, LevelProgress.ColorProgressList.Get(colorIndex).RowProgressList.Get(row), new RowCellInfo(row, colorIndex, LevelProgress));
		}

		public List<BotMove> CalcColumn(Index1<LevelColorSlot> colorIndex, Index1<LevelColumn> column)
		{
			return CalcLine(colorIndex, LevelProgress.ColorProgressList.Get(colorIndex).ColumnProgressList.Get(column), new ColumnCellInfo(column, colorIndex, LevelProgress));
		}

		public List<BotMove> CalcLine<T1>(Index1<LevelColorSlot> colorIndex, LineProgress<T1> lineProgress, LineCellInfo lineCellInfo)
		{
			

			// Forward pass: positions ascending and groups in order, with a controller built with
			// true; CalcLine then reads each group's MinPosition as its leftmost start. Failure
			// means the known cells contradict the line's groups.
			var positionsSet = CalcMinPosition(colorIndex, lineCellInfo, new LispList<int>(Helper.Traverse(lineProgress.Length)), new LispList<GroupProgress>(lineProgress.GroupProgressList, 0),
				new GroupPositionController( true));
			if (!positionsSet)
			{
				throw new Exception();
			}

			// Backward pass: positions and groups both reversed, controller built with false,
			// after which CalcLine reads MaxPosition as each group's rightmost start.
			var positionsSetMax = CalcMinPosition(colorIndex, lineCellInfo, new LispList<int>(Helper.TraverseBack(lineProgress.Length)),
				new LispList<GroupProgress>(Helper.ReversedList(lineProgress.GroupProgressList)), new GroupPositionController(false));
			if (!positionsSetMax)
			{
				throw new Exception();
			}

			var foundCells = new List<BotMove>();

			foreach (var lineGroup in lineProgress.GroupProgressList)
			{
				// The overlap of both placements is covered either way: a group of 5 on 8 cells
				// with leftmost start 0 and rightmost start 3 fills cells 3..4.
				GenerateBotMove(lineCellInfo, foundCells, lineGroup.MaxPosition, lineGroup.MinPosition + lineGroup.Count - 1, colorIndex, ClickMode.SetColor);
			}


			if (lineProgress.GroupProgressList.Count >= 2)
			{
				foreach (var groupPair in Helper.TraversePair(lineProgress.GroupProgressList))
				{
					var first = groupPair.First;
					var second = groupPair.Second;
					// Cells after the first group's rightmost end and before the second group's
					// leftmost start belong to neither: MaxPosition 2 with Count 2 and a
					// MinPosition of 6 give dots at 4..5.
					GenerateBotMove(lineCellInfo, foundCells, first.MaxPosition + first.Count, second.MinPosition - 1, colorIndex, ClickMode.SetDot);

				}
			}
			
			if (lineProgress.GroupProgressList.Any())
			{
				var firstGroup = lineProgress.GroupProgressList.First();
				// Cells before the first group's leftmost start and after the last group's
				// rightmost end are dots; a line with no groups gets no moves at all.
				GenerateBotMove(lineCellInfo, foundCells, 0, firstGroup.MinPosition - 1, colorIndex, ClickMode.SetDot);

				var lastGroup = lineProgress.GroupProgressList.Last();
				GenerateBotMove(lineCellInfo, foundCells, lastGroup.MaxPosition + lastGroup.Count, lineProgress.Length - 1, colorIndex, ClickMode.SetDot);
			}

			return foundCells;
		}

		private void GenerateBotMove(LineCellInfo lineCellInfo, List<BotMove> botMoveList, int firstPosition, int lastPosition, Index1<LevelColorSlot> colorIndex, ClickMode clickMode)
		{
			// Inclusive range: firstPosition 3 and lastPosition 6 give diff 4, cells 3..6. An
			// empty or inverted range adds nothing.
			var diff = lastPosition - firstPosition + 1;

			if (diff <= 0)
			{
				return;
			}

			foreach (var gridPos in Enumerable.Range(firstPosition, diff))
			{
				if (lineCellInfo.CellUnknown(gridPos))
				{
					botMoveList.Add(new BotMove(lineCellInfo.GetCellCoord(gridPos), colorIndex, clickMode));
				}
			}
		}

		/// <summary>
		/// Backtracking search that places the groups in traversal order at the earliest starts
		/// that fit, recording each through groupPositionController; returns false when no
		/// placement agrees with the known cells.
		/// </summary>
		private bool CalcMinPosition(Index1<LevelColorSlot> colorIndex, LineCellInfo lineCellInfo, LispList<int> positionList, LispList<GroupProgress> groupProgressList, GroupPositionController groupPositionController)
		{
			// No groups left: any remaining cell already known as this colour would be uncovered,
			// so the placement fails.
			if (groupProgressList.IsNil())
			{
				foreach (var positionSublist in positionList.TraverseSublist())
				{
					var gridPos = positionSublist.GetHead(0);
					if (!lineCellInfo.CellUnknown(gridPos) && CompareHelper.IsEqual(lineCellInfo.CellColor(gridPos), colorIndex))
					{
						return false;
					}
				}
				return true;
			}
			var currentGroup = groupProgressList.GetHead(0);
			var currentGroupLength = currentGroup.Count;

			// A completed group keeps its recorded position; the search resumes past it and one
			// separator cell.
			if (currentGroup.Completed)
			{
				groupPositionController.SetTruePosition(currentGroup);
				return CalcMinPosition(colorIndex, lineCellInfo, positionList.FindSublist(groupPositionController.GetTruePosition(currentGroup)).GetSublist(currentGroupLength + 1), groupProgressList.GetTail(0), groupPositionController);
			}
			
			foreach (var positionSublist in positionList.TraverseSublist())
			{
				// Every cell the group would cover must be unknown or already this colour, and the
				// line must still hold the whole group.
				var groupFits = positionSublist.GetLength() >= currentGroupLength && Helper.Traverse(currentGroupLength).All(i => lineCellInfo.CellUnknown(positionSublist.GetHead(i)) || CompareHelper.IsEqual(lineCellInfo.CellColor(positionSublist.GetHead(i)), colorIndex));
				// The cell just after the group must not be this colour, or the group would run
				// longer than its count.
				var groupEndsHere = positionSublist.GetLength() <= currentGroupLength || lineCellInfo.CellUnknown(positionSublist.GetHead(currentGroupLength)) || CompareHelper.NotEqual(lineCellInfo.CellColor(positionSublist.GetHead(currentGroupLength)), colorIndex);
				if (groupFits && groupEndsHere)
				{
					groupPositionController.SetPosition(currentGroup, positionSublist.GetHead(0));
					// Skips the group and one separator cell; the first success is the earliest
					// placement, since starts are tried in order.
					var result = CalcMinPosition(colorIndex, lineCellInfo, positionSublist.GetSublist(currentGroupLength + 1), groupProgressList.GetTail(0), groupPositionController);
					if (result)
					{
						return true;
					}
				}
				// A cell known as this colour cannot be left uncovered, so sliding the group
				// further past it ends the search.
				var exceptionPosition = positionSublist.GetHead(0);
				if (!lineCellInfo.CellUnknown(exceptionPosition) && CompareHelper.IsEqual(lineCellInfo.CellColor(exceptionPosition), colorIndex))
				{
					return false;
				}

			}
			return false;
		}
	}
}
