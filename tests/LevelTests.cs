/*
 * Tests the game logic without a scene: levels loaded from the shipped levels file, the solver
 * behind BotController.CheckLevel, move by move play through LevelProgress, and editing and saving
 * through LevelData and LevelDataBase. CountingProfileManager receives the mistakes so they can be
 * counted, and Play repeats a move until MakeMove's result reports First as true.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DataBaseLib;
using GameLogic;
using Utils;
using Xunit;

namespace Tests
{
    public class LevelTests
    {
        class CountingProfileManager : IMosaicProfileManager
        {
            public int Mistakes;

            public void AddMistake(LevelNumber levelNumber)
            {
                Mistakes++;
            }
        }

        static LevelNumber Number(int level, int sublevel)
        {
            return new LevelNumber(new Index1<LevelSet>(level), new Index1<SublevelSet>(sublevel));
        }

        static Index2<LevelGrid> Cell(int row, int column)
        {
            return new Index2<LevelGrid>(row, column);
        }

        static Index1<LevelColorSlot> Color(int slot)
        {
            return new Index1<LevelColorSlot>(slot);
        }

        static LevelDataBase LoadShipped(string folder = null)
        {
            // Reads levels.txt from the shipped streaming assets, or from a given folder holding a
            // copy of it.
            return new LevelDataBase(new SystemResourceLoader(folder ?? DataBaseTests.StreamingAssets), "levels.txt");
        }

        static void Play(LevelProgress levelProgress, int row, int column, int color, ClickMode clickMode)
        {
            // Nothing bounds the number of tries.
            while (!levelProgress.MakeMove(new BotMove(Cell(row, column), Color(color), clickMode)).First)
            {
            }
        }

        [Fact]
        public void SolverCompletesALevelThatLineLogicSolves()
        {
            var heart = LoadShipped().Get(Number(1, 1)).LevelData;

            // Heart completes both with and without the separateColor option.
            foreach (var separateColor in new[] { false, true })
            {
                LevelProgress levelProgress;
                var levelCheck = BotController.CheckLevel(heart, Number(1, 1), GameplayMode.Normal, out levelProgress, null, separateColor);

                Assert.True(levelCheck.Completeness);
                Assert.True(levelCheck.GroupCheckResult);
                Assert.All(levelCheck.UnknownCellDict.Values, Assert.Empty);
            }
        }

        [Fact]
        public void SolverListsTheUnknownCellsOfAnAmbiguousLevel()
        {
            var kite = LoadShipped().Get(Number(6, 1)).LevelData;

            LevelProgress levelProgress;
            var levelCheck = BotController.CheckLevel(kite, Number(6, 1), GameplayMode.Normal, out levelProgress, null, false);

            Assert.False(levelCheck.Completeness);
            Assert.False(levelProgress.Completed);
            // The solver leaves four cells of Kite's slot 1 unknown, the progress agrees they are
            // unknown, and slot 0 has none.
            var unknown = levelCheck.UnknownCellDict[Color(1)];
            Assert.Equal(4, unknown.Count);
            Assert.All(unknown, cell => Assert.True(levelProgress.IsUnknown(cell, Color(1))));
            Assert.Empty(levelCheck.UnknownCellDict[Color(0)]);
        }

        [Fact]
        public void LineWithMoreThanSixGroupsFailsTheGroupCheck()
        {
            // A 1 by 13 grid with slot 0 on every even column gives seven single-cell groups, one
            // more than six.
            var levelData = new LevelData(1, 13);
            foreach (var column in Enumerable.Range(0, 7))
            {
                levelData.Set(Cell(0, column * 2), Color(0));
            }

            LevelProgress levelProgress;
            var levelCheck = BotController.CheckLevel(levelData, Number(9, 1), GameplayMode.Normal, out levelProgress, null, false);

            Assert.False(levelCheck.GroupCheckResult);
            // The log counts rows and colours from 1, so row 0 and slot 0 appear as 1.
            Assert.Contains("Row = 1, SetColor = 1, Group count = 7", levelCheck.Log);
        }

        [Fact]
        public void PlaysALevelByMoves()
        {
            var heart = LoadShipped().Get(Number(1, 1)).LevelData;
            var profile = new CountingProfileManager();
            var levelProgress = new LevelProgress(heart, Number(1, 1), new Dictionary<BonusType, BonusLevelType>(), true, GameplayMode.Normal, profile, null);
            var topRow = levelProgress.ColorProgressList.Get(Color(0)).RowProgressList.Get(new Index1<LevelRow>(0));

            Play(levelProgress, 0, 1, 0, ClickMode.SetColor);
            Assert.True(levelProgress.CellOpened.Get(Cell(0, 1)));
            // A dot on the empty cell (0,0) is no mistake.
            Play(levelProgress, 0, 0, 0, ClickMode.SetDot);
            Assert.True(levelProgress.ColorProgressList.Get(Color(0)).CellDot.Get(Cell(0, 0)));
            Assert.Equal(0, profile.Mistakes);

            // Colouring the empty cells (0,3) and (1,3) leaves them closed and counts one mistake
            // for each.
            Play(levelProgress, 0, 3, 0, ClickMode.SetColor);
            Assert.False(levelProgress.CellOpened.Get(Cell(0, 3)));
            Play(levelProgress, 1, 3, 0, ClickMode.SetColor);
            Assert.Equal(2, profile.Mistakes);

            // (0,2) completes the row's first group, but the row stays incomplete while its other
            // group is open.
            Play(levelProgress, 0, 2, 0, ClickMode.SetColor);
            Assert.True(topRow.GroupProgressList[0].Completed);
            Assert.False(topRow.Completed);

            // Each coloured cell is played with its own slot, and the level must stay incomplete
            // until the last one.
            foreach (var cell in heart.LevelGrid.Where(c => heart.Get(c) != LevelColorSlot.EmptyColor()))
            {
                Assert.False(levelProgress.Completed);
                Play(levelProgress, cell.Row, cell.Column, heart.Get(cell).Value, ClickMode.SetColor);
            }
            Assert.True(topRow.Completed);
            // (0,6) was never played, yet it carries a dot once the row is complete.
            Assert.True(levelProgress.ColorProgressList.Get(Color(0)).CellDot.Get(Cell(0, 6)));
            Assert.True(levelProgress.Completed);

            // topRow was taken before play, so Restart resets the progress in place rather than
            // handing out new lists.
            levelProgress.Restart();
            Assert.False(levelProgress.Completed);
            Assert.True(levelProgress.IsUnknown(Cell(0, 1), Color(0)));
            Assert.False(topRow.GroupProgressList[0].Completed);
        }

        [Fact]
        public void DotOnAColouredCellIsAMistakeOutsideExpertMode()
        {
            var heart = LoadShipped().Get(Number(1, 1)).LevelData;

            foreach (var gameplayMode in new[] { GameplayMode.Normal, GameplayMode.Expert })
            {
                var profile = new CountingProfileManager();
                var levelProgress = new LevelProgress(heart, Number(1, 1), new Dictionary<BonusType, BonusLevelType>(), true, gameplayMode, profile, null);

                Play(levelProgress, 0, 1, 0, ClickMode.SetDot);

                var expert = gameplayMode == GameplayMode.Expert;
                Assert.True(levelProgress.ColorProgressList.Get(Color(0)).CellDot.Get(Cell(0, 1)));
                // In Normal mode the dot is marked and counted as a mistake; in Expert mode
                // neither happens, yet the dot stays.
                Assert.Equal(!expert, levelProgress.ColorProgressList.Get(Color(0)).CellMistake.Get(Cell(0, 1)));
                Assert.Equal(expert ? 0 : 1, profile.Mistakes);
                if (expert)
                {
                    // Dots on cells 1 and 5 leave the row's two groups of 2 no room: the solver
                    // reports the contradiction instead of reading past the row's end.
                    Play(levelProgress, 0, 5, 0, ClickMode.SetDot);
                    Assert.Throws<Exception>(() => new BotController(levelProgress).CalcRow(Color(0), new Index1<LevelRow>(0)));
                }
            }
        }

        [Fact]
        public void EditsLevelData()
        {
            var levelData = new LevelData(2, 3);
            levelData.Set(Cell(0, 0), Color(2));
            levelData.Set(Cell(0, 1), Color(1));
            levelData.Set(Cell(1, 1), Color(1));
            levelData.ColorCrystalArray.Set(Color(1), new Index1<PaletteSlot>(7));
            // Slots 1 and 2 are used and slot 0 is not, so the count is 2.
            Assert.Equal(2, levelData.ColorUsedCount);

            // Here SortColor turns slot 1, with two cells, into slot 0 and slot 2, with one cell,
            // into slot 1; the crystal moves with its colour.
            levelData.SortColor();
            Assert.Equal(Color(0), levelData.Get(Cell(0, 1)));
            Assert.Equal(Color(1), levelData.Get(Cell(0, 0)));
            Assert.Equal(new Index1<PaletteSlot>(7), levelData.ColorCrystalArray.Get(Color(0)));

            // SwapColor exchanges both the cells and the crystals of the two slots.
            levelData.SwapColor(Color(0), Color(1));
            Assert.Equal(Color(1), levelData.Get(Cell(1, 1)));
            Assert.Equal(new Index1<PaletteSlot>(7), levelData.ColorCrystalArray.Get(Color(1)));

            levelData.Set(Cell(1, 1), LevelColorSlot.EmptyColor());
            // After the swap, slot 1 held (0,1) and (1,1), so emptying (1,1) leaves one cell.
            Assert.Equal(1, levelData.GetColorCount(Color(1)));

            // Resizing 2 by 3 to 1 by 4 drops row 1, keeps (0,0) and fills the new column with the
            // empty colour.
            levelData.Resize(1, 4);
            Assert.False(levelData.InRange(Cell(1, 0)));
            Assert.Equal(Color(0), levelData.Get(Cell(0, 0)));
            Assert.Equal(LevelColorSlot.EmptyColor(), levelData.Get(Cell(0, 3)));
        }

        [Fact]
        public void LevelDataBaseSavesItsEditsAndReadsThemBack()
        {
            // The edits are saved into a temporary copy of levels.txt, so the shipped file is not
            // written.
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(folder);
            File.Copy(DataBaseTests.StreamingAssets + "levels.txt", folder + "levels.txt");
            var levelDataBase = LoadShipped(folder);

            var count = levelDataBase.LevelList.Count;
            var fourth = levelDataBase.Get(Number(1, 4)).LevelName;

            var created = levelDataBase.Create(Number(7, 1));
            created.LevelData.Set(Cell(0, 0), Color(3));
            Assert.True(created.LevelData.ExistChanges);
            levelDataBase.Rename(Number(7, 1), "Little star");
            // Moving 1-1 by one place puts Heart at 1-2 and Flower at 1-1; the swap exchanges 1-3
            // and 1-4, and removing 1-2 drops Heart without renumbering the rest.
            levelDataBase.Move(Number(1, 1), 1);
            levelDataBase.Swap(Number(1, 3), Number(1, 4));
            levelDataBase.Remove(Number(1, 2));
            levelDataBase.Save();
            Assert.False(created.LevelData.ExistChanges);

            var reloaded = LoadShipped(folder);
            // One level created and one removed leave the count unchanged.
            Assert.Equal(count, reloaded.LevelList.Count);
            // 1-2 is missing, so a removal leaves a gap in the numbers.
            Assert.Equal(new[] { Number(1, 1), Number(1, 3), Number(1, 4) }, reloaded.LevelList.Take(3));
            Assert.Equal(new[] { "Flower", fourth, "Boat" }, reloaded.LevelList.Take(3).Select(n => reloaded.Get(n).LevelName));
            // The created level 7-1 comes last in the list.
            Assert.Equal("Little star", reloaded.Get(reloaded.LevelList.Last()).LevelName);
            Assert.Equal(Color(3), reloaded.Get(Number(7, 1)).LevelData.Get(Cell(0, 0)));
        }
    }
}
