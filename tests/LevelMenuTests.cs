/*
 * Tests the level menu that Play leads to: EnterWithProfile starts with a fresh profile in Normal
 * mode, BuildPrefabs gives the box, colour and message prefabs their children, and Enter switches
 * to the menu and makes its scene objects. Progress is changed straight through the profile and
 * settings managers, then Enter is called again so the menu is rebuilt from it. Boxes are found by
 * the number they show, and Wait runs frames at a coarse step so effects finish quickly.
 */
using System.Linq;
using GameLogic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Utils;
using Xunit;

namespace Tests
{
    public class LevelMenuTests
    {
        static LevelNumber Number(int level, int sublevel)
        {
            return new LevelNumber(new Index1<LevelSet>(level), new Index1<SublevelSet>(sublevel));
        }

        static void BuildPrefabs()
        {
            // The children are made inside the prefab assets themselves, so every box the menu
            // instantiates has them; Make with a root keeps them out of the scene registry.
            var levelBox = Resources.Load<GameObject>("Gui/LevelBoxGui");
            foreach (var path in new[]
            {
                "Lenta/Star1", "Lenta/Star2", "Lenta/Star3", "IconSimpleCurrent/SublevelIndex", "IconSimpleLocked/SublevelIndex",
                "IconBonusCurrent", "IconBonusLocked", "IconPuzzleCurrent", "IconPuzzleLocked", "Frame1", "Frame2", "Frame3", "Lock",
                "PictureCenter/PictureCorner", "PictureCenter/PuzzleImage", "Star1Position", "Star2Position", "Star3Position"
            })
            {
                Game.Make(path, levelBox);
            }
            // Sprites are added only when missing, so another call does not add a second list to
            // the prefab.
            if (levelBox.GetComponent<SpriteReferenceMono>() == null)
            {
                // The list holds the five small puzzle pictures first, then one crystal per
                // palette slot, named with the slot number in two digits.
                levelBox.AddComponent<SpriteReferenceMono>().SpriteList.AddRange(Enumerable.Range(1, 5).Select(level => Resources.Load<Sprite>("puzzle_0" + level + "_small"))
                    .Concat(SetInfoHelper.PaletteSlot.Select(slot => Resources.Load<Sprite>("SmallCrystal" + Helper.Digit2(slot.Value)))));
            }
            Game.Make("Color", Resources.Load<GameObject>("Gui/PictureColorGui"));
            Game.Make("MainPanel/OkButton", Resources.Load<GameObject>("Gui/MessagePanelGui"));
            Game.Make("MainPanel/Caption", Resources.Load<GameObject>("Gui/MessagePanelGui"));
        }

        static void BuildScene()
        {
            foreach (var path in new[]
            {
                "Canvas", "LevelBoxContainerGui/Container/CaptionLine/CaptionText", "LevelArrowPanelGui/LeftPanel/LeftArrowButton",
                "LevelArrowPanelGui/RightPanel/RightArrowButton/Lock", "LevelArrowPanelGui/RightPanel/RightArrowButton/Disabled",
                "LevelArrowPanelGui/RightPanel/RightArrowButton/FramePart", "LevelTopLeftPanelGui/PaywallButton", "LevelTopRightPanelGui/CloseButton",
                "LevelHelpPanelGui/Description", "AchievementPanelGui/OkButton", "AchievementPanelGui/Frame/AchievementIcon",
                "AchievementPanelGui/MessageText", "AchievementPanelGui/CaptionText", "BlackZtmPanelGui"
            })
            {
                Game.Make(path);
            }
            Game.Get("AchievementPanelGui").AddComponent<SpriteReferenceMono>().SpriteList.AddRange(new[] { Resources.Load<Sprite>("10_achievements_01"), Resources.Load<Sprite>("10_achievements_02") });
        }

        /// <summary>
        /// From the main menu with a profile, as Play leads there.
        /// </summary>
        static void EnterWithProfile()
        {
            MainMenuTests.EnterWithProfile("Alice");
            Game.Data.ProfileManager.SetGameplayMode(GameplayMode.Normal);
            BuildPrefabs();
            Enter();
        }

        static void Enter()
        {
            // The state is switched directly, not through the main menu, so the menu can be
            // entered again after progress changes.
            GameplayHelper.SetLevelMenuState(MainMono._stateMachine, Game.Data.ProfileManager);
            Game.RunUntilScene("levelMenuState");
            BuildScene();
            // Two frames pass before the boxes are looked up.
            PlayerLoop.RunFrames(2);
        }

        /// <summary>
        /// The box of the current set's sublevel, known by the number it shows.
        /// </summary>
        static GameObject Box(int level, int sublevel)
        {
            var container = Game.Get("LevelBoxContainerGui/Container").transform;
            // Boxes show a running number across sets of eight: level 2, sublevel 1 shows 9, and
            // level 1, sublevel 8 shows 8.
            var number = ((level - 1) * 8 + sublevel).ToString();
            // Single fails if no box, or more than one, shows the number, which is read from the
            // locked icon's text.
            return Enumerable.Range(0, container.childCount).Select(i => container.GetChild(i).gameObject).Where(box => box.name == "LevelBoxGui(Clone)")
                .Single(box => box.GetChild("IconSimpleLocked").GetChild("SublevelIndex").GetComponent<UnityEngine.UI.Text>().text == number);
        }

        /// <summary>
        /// Lets the effects play, in steps of a tenth of a second.
        /// </summary>
        static void Wait(int seconds)
        {
            // Each frame counts as a tenth of a second, so Wait(5) runs 50 frames; the 1/60 step
            // is restored afterwards.
            Time.deltaTime = 0.1f;
            PlayerLoop.RunFrames(seconds * 10);
            Time.deltaTime = 1f / 60;
        }

        static bool Locked(int level, int sublevel)
        {
            return Box(level, sublevel).GetChild("Lock").activeSelf;
        }

        static void CompleteMainLevels(int level)
        {
            // Sublevels 1 to 6 are the set's main levels, each completed with three stars; boxes 7
            // and 8 open only once these are done.
            for (int sublevel = 1; sublevel <= 6; sublevel++)
            {
                Game.Data.ProfileManager.CompleteSublevel(Number(level, sublevel), 3);
            }
        }

        [Fact]
        public void AFreshProfileSeesTheFirstBoxOpenAndALockedBoxAsksForNothing()
        {
            EnterWithProfile();
            Assert.False(Locked(1, 1));
            Assert.All(Enumerable.Range(2, 7), sublevel => Assert.True(Locked(1, sublevel)));

            Game.Click(Box(1, 2));
            // Sixty frames after the click on a locked box, the scene is still the level menu.
            PlayerLoop.RunFrames(60);
            Assert.Equal("levelMenuState", SceneManager.GetActiveScene().name);

            Game.Click(Box(1, 1));
            Game.RunUntilScene("mosaicState");
        }

        [Fact]
        public void ACompletionPlaysItsEffectOnceAndTheSetsMainLevelsOpenTheBonusAndThePuzzle()
        {
            EnterWithProfile();
            // After 1-1 is completed with two stars, box 1-2 is still locked and the second star
            // hidden on entry; both change as an effect over the next five seconds.
            Game.Data.ProfileManager.CompleteSublevel(Number(1, 1), 2);
            Enter();
            Assert.True(Locked(1, 2));
            Assert.Equal(0f, Box(1, 1).GetChild("Lenta").GetChild("Star2").GetComponent<CanvasGroup>().alpha);
            Wait(5);
            Assert.False(Locked(1, 2));
            Assert.Equal(1f, Box(1, 1).GetChild("Lenta").GetChild("Star2").GetComponent<CanvasGroup>().alpha);

            // On the next entry 1-2 is open at once and 1-3 still locked, so the effect does not
            // replay.
            Enter();
            Assert.False(Locked(1, 2));
            Assert.True(Locked(1, 3));

            CompleteMainLevels(1);
            Enter();
            // Thirty seconds let the unlock effects finish before boxes 7 and 8 are checked; box 8
            // opens the puzzle scene.
            Wait(30);
            Assert.False(Locked(1, 7));
            Assert.False(Locked(1, 8));
            Game.Click(Box(1, 8));
            Game.RunUntilScene("puzzleState");
        }

        [Fact]
        public void TheArrowsLeadToAnOpenPaidSetOrToThePaywallAndCloseToTheMainMenu()
        {
            EnterWithProfile();
            Game.Click("LevelArrowPanelGui/RightPanel/RightArrowButton");
            Game.RunUntilScene("paywallState");

            CompleteMainLevels(1);
            // With set 1's main levels done and the unlock purchase set, the right arrow moves the
            // profile to set 2 within a frame and loads the level menu again, so its objects are
            // rebuilt.
            Game.Data.SettingsManager.PurchaseUnlockAllLevels.Value = true;
            Enter();
            Wait(30);
            Game.Click("LevelArrowPanelGui/RightPanel/RightArrowButton");
            PlayerLoop.RunFrames(1);
            Assert.Equal(2, Game.Data.ProfileManager.CurrentProfile.CurrentLevelSet.Value);
            Game.RunUntilScene("levelMenuState");
            BuildScene();
            PlayerLoop.RunFrames(2);
            Assert.False(Locked(2, 1));

            Game.Click("LevelTopRightPanelGui/CloseButton");
            Game.RunUntilScene("mainMenuState");
        }

        [Fact]
        public void WithdrawingThePurchaseLocksASetShownOpenBefore()
        {
            EnterWithProfile();
            CompleteMainLevels(1);
            Game.Data.SettingsManager.PurchaseUnlockAllLevels.Value = true;
            Game.Data.ProfileManager.SetCurrentLevelSet(new Index1<LevelSet>(2));
            Enter();
            Assert.False(Locked(2, 1));

            // Withdrawing the purchase locks set 2's first box on the next entry, and from set 1
            // the right arrow then leads to the paywall.
            Game.Data.SettingsManager.PurchaseUnlockAllLevels.Value = false;
            Enter();
            Assert.True(Locked(2, 1));
            Game.Click("LevelArrowPanelGui/LeftPanel/LeftArrowButton");
            Game.RunUntilScene("levelMenuState");
            BuildScene();
            PlayerLoop.RunFrames(2);
            Game.Click("LevelArrowPanelGui/RightPanel/RightArrowButton");
            Game.RunUntilScene("paywallState");
        }

        [Fact]
        public void AnAchievementWhoseLevelsAreCompletedIsGainedAndShownOnce()
        {
            EnterWithProfile();
            CompleteMainLevels(1);
            // The achievement with index 0 is in the profile as soon as set 1's main levels are
            // completed, before the menu is entered.
            Assert.Contains(new Index1<AchievementSet>(0), Game.Data.ProfileManager.CurrentProfile.AchievementList);
            Enter();
            var achievementPanel = Game.Get("AchievementPanelGui");
            Wait(30);
            Assert.True(achievementPanel.activeSelf);
            Assert.Equal("First steps", Game.Get("AchievementPanelGui/CaptionText").GetComponent<UnityEngine.UI.Text>().text);
            Game.Click("AchievementPanelGui/OkButton");
            // After OK and sixty frames the panel is hidden.
            PlayerLoop.RunFrames(60);
            Assert.False(achievementPanel.activeSelf);

            // The panel stays hidden on the next entry, so an achievement is shown only once.
            Enter();
            Wait(30);
            Assert.False(Game.Get("AchievementPanelGui").activeSelf);
        }
    }
}
