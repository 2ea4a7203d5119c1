/*
 * Drives the level editor as a player would: EnterEditor reaches it from the main menu, BuildScene
 * makes the objects the editor looks up once its scene is active, Press and Type queue GUI input,
 * and Paint clicks grid cells through the camera. Each test then reads the screen, or a fresh
 * LevelDataBase loaded from disk, so only what SAVE ALL wrote counts. The helpers share Game's
 * registry of built objects, so BuildScene must run again whenever the editor scene loads anew, as
 * after playing or showing a level.
 */
using System;
using System.Linq;
using DataBaseLib;
using GameLogic;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using Xunit;

namespace Tests
{
    public class EditorTests
    {
        static LevelNumber Number(int level, int sublevel)
        {
            return new LevelNumber(new Index1<LevelSet>(level), new Index1<SublevelSet>(sublevel));
        }

        /// <summary>
        /// Through the developer's profile, as the main menu offers the editor.
        /// </summary>
        static void EnterEditor()
        {
            MainMenuTests.EnterWithProfile("superdevplayer");
            Press("Editor");
            // BuildScene waits for the editor scene itself, so it must follow the press that
            // leaves the main menu.
            BuildScene();
        }

        /// <summary>
        /// The editor scene's objects, as it loads.
        /// </summary>
        static void BuildScene()
        {
            // Objects are made only once the editor scene is active, since loading a scene
            // destroys the previous scene's objects; Game.Make reuses a path's object only while
            // it still exists.
            Game.RunUntilScene("editorState");
            foreach (var path in new[] { "EditorPanel/Selection", "EditorPanel/PaletteButton", "EditorPanel/EmptyColorButton", "PalettePanel/Selection", "PalettePanel/SetColorButton",
                                         "PalettePanel/SelectButton", "PalettePanel/CloseButton", "PalettePanel/RedInputField",
                                         "PalettePanel/GreenInputField", "PalettePanel/BlueInputField", "EditorGrid" })
            {
                Game.Make(path);
            }
            foreach (var slot in SetInfoHelper.LevelColorSlot)
            {
                Game.Make("EditorPanel/ColorButton_" + slot);
            }
            foreach (var slot in SetInfoHelper.PaletteSlot)
            {
                Game.Make("PalettePanel/ColorButton_" + slot);
            }
            // The camera sits 10 units back from the grid, so Paint has a camera with which to map
            // cells to screen points.
            var camera = Game.Make("Main Camera");
            camera.transform.localPosition = new Vector3(0, 0, -10);
            camera.AddComponent<Camera>().orthographicSize = 10;
            PlayerLoop.RunFrames(2);
        }

        static void Press(string button, int index = 0)
        {
            // The index picks among buttons that share a label, counting from 0; the frame lets
            // the GUI take the queued press.
            GUILayout.QueueButton(button, index);
            PlayerLoop.RunFrames(1);
        }

        static void Type(string text, string newText)
        {
            // No frame runs here, so the queued edit takes effect in the next Press's frame, which
            // is why each Type comes just before the button that uses it.
            GUILayout.QueueTextField(text, newText);
        }

        static void Paint(int row, int column, int mouseButton)
        {
            // The cell goes from the grid's local space to world space through the grid's
            // transform, then to a screen point, so the press lands on that cell wherever the grid
            // is placed.
            Input.mousePosition = Camera.main.WorldToScreenPoint(Game.Get("EditorGrid").transform.TransformPoint(GridHelper.ToVector3Local(row, column, 0)));
            Input.SetMouseButton(mouseButton, true);
            PlayerLoop.RunFrames(1);
            Input.SetMouseButton(mouseButton, false);
            // Parking the pointer far off screen, as Game.Reset does, keeps later frames from
            // touching a cell.
            Input.mousePosition = new Vector3(-1000, -1000, 0);
        }

        static LevelDataBase SavedLevels()
        {
            // Game.Reset points the streaming assets folder at a temporary copy, and a new
            // database read from it sees only what was written to disk, not the editor's levels in
            // memory.
            return new LevelDataBase(new SystemResourceLoader(Application.streamingAssetsPath + "/"), Game.Data.ApplicationConfig.LevelDataBasePath);
        }

        static int CellsShown(string prefab)
        {
            var grid = Game.Get("EditorGrid").transform;
            // Instances carry their prefab's name plus "(Clone)"; only active ones count, so
            // hidden cells among the grid's children are not counted.
            return Enumerable.Range(0, grid.childCount).Count(i => grid.GetChild(i).name == prefab + "(Clone)" && grid.GetChild(i).gameObject.activeSelf);
        }

        [Fact]
        public void TheListCreatesRenamesMovesSwapsDeletesAndSavesLevels()
        {
            EnterEditor();
            // The field showing 1 is set to 7 before Create, and the new level is later found as
            // 7-1 under the name "level 07-01".
            Type("1", "7");
            Press("Create");
            Press("CLOSE");

            Press("File");
            Press("R");
            Type("Heart", "Big heart");
            Press("Ok");
            Press("D");
            Press("Manage");
            // The first and the fifth of the buttons labelled with a single space are pressed
            // before SWAP.
            Press(" ");
            Press(" ", 4);
            Press("SWAP");
            Press("File");
            Press("X");
            Press("Yes");
            Press("SAVE ALL");

            var saved = SavedLevels();
            // The saved list no longer starts at 1-1: its first entry is 1-2, holding the renamed
            // level.
            Assert.Equal(new[] { "Big heart", "Flower", "Mosaic 1-4" }, saved.LevelList.Take(3).Select(n => saved.Get(n).LevelName));
            Assert.Equal(Number(1, 2), saved.LevelList[0]);
            Assert.Equal("level 07-01", saved.Get(Number(7, 1)).LevelName);
        }

        [Fact]
        public void PaintedErasedResizedAndSortedCellsAreSaved()
        {
            EnterEditor();
            Press("Heart");
            var heart = Game.Data.LevelDataBase.Get(Number(1, 1)).LevelData;
            // Slot 2's crystal is read before editing so it can be found again after SORT
            // renumbers the slots.
            var crystal = heart.ColorCrystalArray.Get(new Index1<LevelColorSlot>(2));

            Game.Click("EditorPanel/ColorButton_2");
            Paint(0, 0, 0);
            Paint(0, 3, 0);
            Paint(1, 3, 1);
            // heart is the live level data, so its slot-0 count already reflects the paints; the
            // two cells painted with slot 2 are the only coloured cells shown beyond it.
            Assert.Equal(2, CellsShown("CellColorPref") - heart.LevelGrid.Count(cell => heart.Get(cell).Value == 0));
            // The field showing 6 becomes 8, applied in RESIZE's frame; the saved grid has 8 rows.
            Type("6", "8");
            Press("RESIZE");
            Press("SORT");
            Press("SAVE ALL");

            var saved = SavedLevels().Get(Number(1, 1)).LevelData;
            Assert.Equal(8, saved.LevelGrid.RowCount);
            // SORT renumbered the slots: the cells painted with slot 2 are saved as slot 1, and
            // slot 2's crystal moved with them.
            Assert.Equal(new Index1<LevelColorSlot>(1), saved.Get(new Index2<LevelGrid>(0, 0)));
            Assert.Equal(crystal, saved.ColorCrystalArray.Get(new Index1<LevelColorSlot>(1)));
            Assert.Equal(LevelColorSlot.EmptyColor(), saved.Get(new Index2<LevelGrid>(1, 3)));
            Assert.Equal(2, saved.ColorUsedCount);
        }

        [Fact]
        public void APaletteColourIsChangedAndSaved()
        {
            EnterEditor();
            Press("Heart");
            Game.Click("EditorPanel/PaletteButton");
            var slotImage = Game.Get("PalettePanel/ColorButton_3").GetComponent<Image>();
            Assert.Equal(Game.Data.PaletteData.GetColor(new Index1<PaletteSlot>(3)), slotImage.color);
            Game.Click("PalettePanel/ColorButton_3");
            Game.Get("PalettePanel/RedInputField").GetComponent<InputField>().text = "0.25";
            Game.Get("PalettePanel/GreenInputField").GetComponent<InputField>().text = "0.5";
            Game.Get("PalettePanel/BlueInputField").GetComponent<InputField>().text = "0.75";
            Game.Click("PalettePanel/SetColorButton");

            // The palette is read again from its file, so the asserts see the saved colour, and
            // the slot image must show the same colour.
            var color = new PaletteData(new SystemResourceLoader(Application.streamingAssetsPath + "/"), Game.Data.ApplicationConfig.PaletteFile)
                .GetColor(new Index1<PaletteSlot>(3));
            Assert.Equal((0.25f, 0.5f, 0.75f), (color.r, color.g, color.b));
            Assert.Equal(color, slotImage.color);
        }

        [Fact]
        public void TheCheckReportsCompleteLevelsAndTheUnknownCellsOfAnAmbiguousOne()
        {
            EnterEditor();
            Press("Heart");
            Press("CHECK");
            Assert.Contains("OK", GUILayout.LastFrameLabels);
            Press("CLOSE");

            Press("Kite");
            Game.Click("EditorPanel/ColorButton_1");
            // Kite, with level colour slot 1 selected, checks as incomplete, and the four cells
            // the solver leaves unknown for that colour are marked on the grid.
            Press("CHECK");
            Assert.Contains("Completeness: BAD", GUILayout.LastFrameLabels);
            Assert.Equal(4, CellsShown("CellMistakePref"));
            Press("CLOSE");

            Press("Manage");
            Press("Check all");
            PlayerLoop.RunFrames(1);
            // Each level in the database gets one result label starting with "OK" or "BAD", and
            // just one is "BAD".
            Assert.Equal(Game.Data.LevelDataBase.LevelList.Count, GUILayout.LastFrameLabels.Count(label => label.StartsWith("OK") || label.StartsWith("BAD")));
            Assert.Single(GUILayout.LastFrameLabels, label => label.StartsWith("BAD"));
        }

        [Fact]
        public void PaintingAfterACheckClearsItsMarksAndTheEmptySlotErasesWithZeroCounters()
        {
            EnterEditor();
            Press("Kite");
            Game.Click("EditorPanel/ColorButton_1");
            Press("CHECK");
            Assert.Equal(4, CellsShown("CellMistakePref"));
            Paint(0, 0, 0);
            // Painting any cell after a check removes every mistake mark.
            Assert.Equal(0, CellsShown("CellMistakePref"));

            // With the empty slot selected, painting erases: cell (2,0) of Kite, level 6-1,
            // becomes empty in the live data.
            Game.Click("EditorPanel/EmptyColorButton");
            Paint(2, 0, 0);
            Assert.Equal(LevelColorSlot.EmptyColor(), Game.Data.LevelDataBase.Get(Number(6, 1)).LevelData.Get(new Index2<LevelGrid>(2, 0)));
            var grid = Game.Get("EditorGrid").transform;
            var counters = Enumerable.Range(0, grid.childCount).Select(i => grid.GetChild(i).gameObject).Where(child => child.name == "EditorGroupCounterPref(Clone)").ToList();
            Assert.Equal(10, counters.Count);
            Assert.All(counters, counter => Assert.Equal("0", counter.GetComponent<Text>().text));
        }

        [Fact]
        public void PlayedAndShownLevelsComeBackToTheEditorAndTheEditorLeavesForTheMainMenu()
        {
            EnterEditor();
            Press("Heart");
            Press("PLAY");
            // PLAY loads the mosaic scene, which needs its own objects; after the level is played
            // through, the editor returns and its objects are made anew.
            MosaicTests.BuildScene();
            MosaicTests.PlayToTheEnd(Game.Data.LevelDataBase.Get(Number(1, 1)));
            BuildScene();
            // The editor shows the 6 by 7 grid of Heart again.
            Assert.Equal(6 * 7, CellsShown("CellEmptyPref"));
            Press("CLOSE");

            Press("Kite");
            Press("CHECK");
            // SHOW after CHECK opens Kite in the mosaic scene; the settings panel's back button
            // returns to the editor, which then shows Kite's 5 by 5 grid.
            Press("SHOW");
            MosaicTests.BuildScene();
            PlayerLoop.RunFrames(300);
            MosaicTests.ClickButton("SettingsButton");
            PlayerLoop.RunFrames(30);
            Game.Click("SettingsPanelGui/Panel/BackButton");
            BuildScene();
            Assert.Equal(5 * 5, CellsShown("CellEmptyPref"));

            Press("CLOSE");
            Press("BACk TO MENU");
            // Leaving the editor ends in the main menu scene.
            Game.RunUntilScene("mainMenuState");
        }
    }
}
