/*
 * Gameplay tests for the mosaic scene. Each test enters a shipped level from the main menu through
 * GameplayHelper, builds the scene's objects, and then plays by clicking color buttons and grid
 * cells with simulated mouse input. Shows checks what a cell displays by the names of the active
 * children of the Grid object and their positions in the grid, and PlayToTheEnd paints every cell
 * with its color. The tests cover the reward on completion, mistakes, dot mode, bonuses, the way a
 * cell renders, runs started from the editor, auto-completion, and the settings panel inside the
 * level.
 */
using System.Linq;
using GameLogic;
using UnityEngine;
using Utils;
using Xunit;

namespace Tests
{
    public class MosaicTests
    {
        static LevelNumber Number(int level, int sublevel)
        {
            // Level and sublevel numbers are 1-based, so Number(1, 1) is the first sublevel of the
            // first level.
            return new LevelNumber(new Index1<LevelSet>(level), new Index1<SublevelSet>(sublevel));
        }

        /// <summary>
        /// From the main menu with a profile into a shipped level, through GameplayHelper as the
        /// level menu and the editor go there, with the mosaic scene's objects built as it loads.
        /// </summary>
        static LevelPair EnterMosaic(int sublevel, bool autoComplete = false, bool fromEditor = false)
        {
            MainMenuTests.EnterWithProfile("Alice");
            // The difficulty is set directly, so the difficulty panel never appears on the way in.
            Game.Data.ProfileManager.SetGameplayMode(GameplayMode.Normal);
            var levelPair = Game.Data.LevelDataBase.Get(Number(1, sublevel));
            GameplayHelper.SetMosaicState(MainMono._stateMachine, levelPair, autoComplete, fromEditor);
            BuildScene();
            return levelPair;
        }

        /// <summary>
        /// The mosaic scene's objects, as it loads, and the start of its level.
        /// </summary>
        internal static void BuildScene()
        {
            BuildPrefabs();
            Game.RunUntilScene("mosaicState");
            Game.Make("MosaicCanvasPref");
            // The camera is orthographic with size 10 and sits at the origin. GridCenter is placed
            // at z 10, in front of it, so that WorldToScreenPoint in ClickCell maps cells onto the
            // screen.
            Game.Make("GridCenter").transform.localPosition = new Vector3(0, 0, 10);
            Game.Make("Main Camera").AddComponent<Camera>().orthographicSize = 10;
            Game.Make("BlackZtmPanelGui");
            Game.BuildSettingsPanel();
            // Ninety frames let the level's opening play before the test makes its first click.
            PlayerLoop.RunFrames(90);
        }

        static void BuildPrefabs()
        {
            Game.Make("CellEmptySpecular", Resources.Load<GameObject>("Gameplay/CellEmptyPref"));
            Game.Make("CellColorSpecular", Resources.Load<GameObject>("Gameplay/CellColorPref"));
            // ColorCrystalShadow is built from the same prefab as CellColorSpecular.
            Game.Make("ColorCrystalShadow", Resources.Load<GameObject>("Gameplay/CellColorPref"));
            var canvas = Resources.Load<GameObject>("Gameplay/MosaicGridCanvasPref");
            // Every color slot gets its button's icon, selection and flash children, even slots
            // the level does not use.
            foreach (var colorIndex in SetInfoHelper.LevelColorSlot)
            {
                foreach (var child in new[] { "CompletionIcon", "SelectionIcon", "Flash" })
                {
                    Game.Make("ColorButton_" + colorIndex + "/" + child, canvas);
                }
            }
            foreach (var bonusType in SetInfoHelper.BonusType)
            {
                foreach (var child in new[] { "Fill", "Frame1", "Frame2", "Frame3" })
                {
                    Game.Make("Bonus" + bonusType + "/" + child, canvas);
                }
            }
            foreach (var button in new[] { "ColorModeButton", "DotModeButton", "SettingsButton" })
            {
                Game.Make(button, canvas);
            }
        }

        internal static void ClickButton(string name)
        {
            // The button is looked up under the grid canvas clone, not by a global path.
            Game.Click(GameObject.Find("MosaicGridCanvasPref(Clone)").GetChild(name));
            PlayerLoop.RunFrames(1);
        }

        static void ClickCell(int row, int column)
        {
            var grid = GameObject.Find("Grid");
            // The cell's local grid coordinate is carried through the grid transform to world
            // space, and then through the main camera to a screen point.
            Input.mousePosition = Camera.main.WorldToScreenPoint(grid.transform.TransformPoint(GridHelper.ToVector3Local(row, column, 0)));
            Input.SetMouseButton(0, true);
            // A frame runs between the press and the release so each one is seen on its own.
            PlayerLoop.RunFrames(1);
            Input.SetMouseButton(0, false);
            PlayerLoop.RunFrames(1);
            // The pointer is parked off screen so the next frame does not click the cell again.
            Input.mousePosition = new Vector3(-1000, -1000, 0);
        }

        /// <summary>
        /// Whether the cell shows the prefab's object (a crystal, a dot or a mistake).
        /// </summary>
        static bool Shows(string prefab, int row, int column)
        {
            var grid = GameObject.Find("Grid").transform;
            return Enumerable.Range(0, grid.childCount).Select(grid.GetChild).Any(child =>
                child.gameObject.activeSelf && child.name == prefab + "(Clone)" &&
                System.Math.Abs(child.localPosition.x - column) < 0.5f && System.Math.Abs(child.localPosition.y + row) < 0.5f);
        }

        internal static void PlayToTheEnd(LevelPair levelPair)
        {
            var levelData = levelPair.LevelData;
            // Colors with no cells in the level are skipped, because they have nothing to paint.
            foreach (var colorIndex in SetInfoHelper.LevelColorSlot.Where(c => levelData.GetColorCount(c) > 0))
            {
                // A color is selected once, and then every cell of that color is clicked.
                ClickButton("ColorButton_" + colorIndex);
                foreach (var cellCoord in levelData.LevelGrid.Where(c => levelData.Get(c) == colorIndex))
                {
                    ClickCell(cellCoord.Row, cellCoord.Column);
                }
            }
        }

        [Fact]
        public void AShippedLevelPlayedToTheEndRewardsOnceAndReturnsToTheLevelMenu()
        {
            var levelPair = EnterMosaic(1);
            PlayToTheEnd(levelPair);
            // Seventy frames let the final cells finish animating before (1, 3) is checked.
            PlayerLoop.RunFrames(70);
            Assert.True(Shows("CellColorPref", 1, 3));

            Game.RunUntilScene("levelMenuState");
            var profile = Game.Data.ProfileManager.CurrentProfile;
            // A clean run of sublevel 1-1 gives 3 stars and 100 money, and it opens sublevel 1-2.
            Assert.Equal((3, 100), (profile.GetStarCount(Number(1, 1)), profile.Money));
            Assert.True(GameplayHelper.IsSublevelOpen(Game.Data.ProfileManager, Game.Data.SettingsManager, Number(1, 2)));
        }

        [Fact]
        public void AWrongPaintIsAMistakeADotIsPlacedInDotModeAndACompletedGroupIsShown()
        {
            var levelPair = EnterMosaic(1);
            var grid = GameObject.Find("Grid").transform;
            var corner = grid.localPosition;

            // With no color chosen yet, this click counts as a wrong paint. The cell shows a dot
            // and the grid is moved away from its starting position.
            ClickCell(0, 0);
            Assert.True(Shows("CellDotPref", 0, 0));
            Assert.NotEqual(corner, grid.localPosition);

            ClickButton("DotModeButton");
            // In dot mode, clicking a cell that belongs to a color places a dot and does not paint
            // it.
            ClickCell(0, 3);
            Assert.True(Shows("CellDotPref", 0, 3));
            Assert.False(Shows("CellColorPref", 0, 3));
            ClickButton("ColorModeButton");

            Assert.Null(GameObject.Find("WaveExplosionPref(Clone)"));
            ClickCell(0, 1);
            ClickCell(0, 2);
            // Painting (0, 1) and then (0, 2) completes a group, which creates the wave explosion.
            Assert.NotNull(GameObject.Find("WaveExplosionPref(Clone)"));

            PlayToTheEnd(levelPair);
            Game.RunUntilScene("levelMenuState");
            Assert.Equal(2, Game.Data.ProfileManager.CurrentProfile.GetStarCount(Number(1, 1)));
            // The finished run is marked down to 2 stars, and only the wrong paint counts as a
            // mistake, not the dot.
            Assert.Equal(1, Game.Data.ProfileManager.CurrentProfile.MistakeCount);
        }

        [Fact]
        public void AChargedBonusOpensItsCellsAndOneNotChargedDoesNothing()
        {
            EnterMosaic(1);
            ClickButton("BonusOpenRow");
            // The bonus is not charged yet, so the click paints only this one cell and (2, 6) in
            // the same row stays unopened.
            ClickCell(2, 0);
            Assert.True(Shows("CellColorPref", 2, 0));
            Assert.False(Shows("CellColorPref", 2, 6));

            // With deltaTime at 1, the 61 frames simulate 61 seconds, which is enough to charge
            // the bonus. Afterwards deltaTime goes back to a 60-frames-per-second step.
            Time.deltaTime = 1;
            PlayerLoop.RunFrames(61);
            Time.deltaTime = 1f / 60;
            ClickButton("BonusOpenRow");
            ClickCell(2, 3);
            // The charged bonus opens the whole of row 2 and nothing in row 3, and it counts no
            // mistake.
            Assert.True(Shows("CellColorPref", 2, 6));
            Assert.False(Shows("CellColorPref", 3, 1));
            Assert.Equal(0, Game.Data.ProfileManager.CurrentProfile.MistakeCount);
        }

        [Fact]
        public void ACellShowsOnlyItsEmptySpriteAtFirstEachBlastMoveHasItsOwnTrailAndDestroyRemovesAll()
        {
            Game.Reset();
            BuildPrefabs();
            var grid = new GameObject("Grid").transform;
            var cell = new MosaicCellRender(new ResourceReferenceManager(), new Index2<LevelGrid>(0, 0), new MosaicEyeController(), grid.gameObject);
            // At first the only active child of the grid is the empty-cell sprite.
            Assert.Equal(new[] { "CellEmptyPref(Clone)" }, Enumerable.Range(0, grid.childCount).Select(grid.GetChild).Where(child => child.gameObject.activeSelf).Select(child => child.name));

            // The second move starts while the first one's trail still fades, then after it is gone.
            foreach (var pause in new[] { 0.5f, 2f })
            {
                cell.BlastMoveColor(new Index2<LevelGrid>(1, 1), new Index1<PaletteSlot>(0), new Color(1, 0, 0), Vector3.zero);
                // The first move runs for 1.5 seconds, and then a pause of either 0.5 or 2 seconds
                // follows before the second move starts.
                cell.OnUpdate(0, 1.5f, Vector2.zero, false);
                cell.OnUpdate(0, pause, Vector2.zero, false);
                cell.BlastMoveColor(new Index2<LevelGrid>(1, 1), new Index1<PaletteSlot>(0), new Color(1, 0, 0), Vector3.zero);
                cell.OnUpdate(0, 0.1f, Vector2.zero, false);
                // In both cases the second move has a live trail that is still attached to a
                // parent.
                Assert.True(cell.TrailGameObject);
                Assert.NotNull(cell.TrailGameObject.transform.parent);
            }

            // Destroy removes every object the cell added under the grid.
            cell.Destroy();
            Assert.Equal(0, grid.childCount);
        }

        [Fact]
        public void FromTheEditorTheEndReturnsThereAndRewardsNothing()
        {
            var levelPair = EnterMosaic(1, false, true);
            PlayToTheEnd(levelPair);
            Game.RunUntilScene("editorState");
            // A run started from the editor goes back to the editor and adds no stars or money to
            // the profile.
            Assert.Empty(Game.Data.ProfileManager.CurrentProfile.StarCount);
            Assert.Equal(0, Game.Data.ProfileManager.CurrentProfile.Money);
        }

        [Fact]
        public void AutoCompleteSolvesASolvableLevelByItself()
        {
            // With auto-complete on, sublevel 3 finishes without any clicks, and because it
            // started from the editor it returns there.
            EnterMosaic(3, true, true);
            Game.RunUntilScene("editorState");
            Assert.Empty(Game.Data.ProfileManager.CurrentProfile.StarCount);
        }

        [Fact]
        public void TheSettingsPanelsInstructionAndDifficultyOpenTheirWindowsAndReturnToIt()
        {
            EnterMosaic(2);
            ClickButton("SettingsButton");
            PlayerLoop.RunFrames(30);
            Game.Click("SettingsPanelGui/Panel/InstructionButton");
            PlayerLoop.RunFrames(30);
            Assert.True(Game.Get("HelpPanelGui/InfoPanel").activeSelf);
            // Opening the instructions hides the settings panel, and closing them shows the
            // settings panel again.
            Assert.False(Game.Get("SettingsPanelGui").activeSelf);
            Game.Click("HelpPanelGui/InfoPanel/OkButton");
            PlayerLoop.RunFrames(30);
            Assert.False(Game.Get("HelpPanelGui/InfoPanel").activeSelf);
            Assert.True(Game.Get("SettingsPanelGui").activeSelf);

            Game.Click("SettingsPanelGui/Panel/DifficultyButton");
            PlayerLoop.RunFrames(30);
            Assert.True(Game.Get("DifficultyPanelGui").activeSelf);
            Game.Click("DifficultyPanelGui/ExpertButton");
            Game.Click("DifficultyPanelGui/OkButton");
            PlayerLoop.RunFrames(30);
            // The difficulty chosen here is saved to the profile, and afterwards the settings
            // panel is shown again.
            Assert.Equal(GameplayMode.Expert, Game.Data.ProfileManager.CurrentProfile.GameplayMode);
            Assert.True(Game.Get("SettingsPanelGui").activeSelf);
        }

        [Fact]
        public void TheSettingsPanelsBackLeavesForTheLevelMenu()
        {
            EnterMosaic(2);
            ClickButton("SettingsButton");
            PlayerLoop.RunFrames(30);
            Game.Click("SettingsPanelGui/Panel/BackButton");
            Game.RunUntilScene("levelMenuState");
            // Leaving through Back records no stars for the level.
            Assert.Empty(Game.Data.ProfileManager.CurrentProfile.StarCount);
        }
    }
}
