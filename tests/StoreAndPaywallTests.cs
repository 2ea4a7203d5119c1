/*
 * xUnit tests that drive the game by queuing GUI button presses and running frames, then check the
 * saved profile and settings. Each test enters the main menu with a profile, sets level progress
 * directly through ProfileManager, moves to a scene and waits for the scene each press should lead
 * to.
 */
using Billing;
using DataBaseLib;
using GameLogic;
using UnityEngine;
using Utils;
using Xunit;

namespace Tests
{
    public class StoreAndPaywallTests
    {
        /// <summary>
        /// Wraps the set and sublevel numbers in Index1 to build a LevelNumber.
        /// </summary>
        static LevelNumber Number(int level, int sublevel)
        {
            return new LevelNumber(new Index1<LevelSet>(level), new Index1<SublevelSet>(sublevel));
        }

        /// <summary>
        /// Runs one frame after queuing so the press is handled before the test's next step.
        /// </summary>
        static void Press(string button)
        {
            GUILayout.QueueButton(button);
            PlayerLoop.RunFrames(1);
        }

        [Fact]
        public void TheStoreSellsWhatTheMoneyCoversKeepsItAndGoesBack()
        {
            MainMenuTests.EnterWithProfile("Alice");
            Game.Data.ProfileManager.CompleteSublevel(Number(1, 1), 3);
            Game.Data.ProfileManager.CompleteSublevel(Number(1, 2), 3);
            Game.Click("MainPanelGui/StoreButton");
            Game.RunUntilScene("storeState");
            PlayerLoop.RunFrames(1);

            // Each button label carries its price; the assertions below expect 50 money left, one
            // item in the list and Life at Level2, so not every press here is expected to buy.
            Press("Buy Hint pack (100)");
            Press("Upgrade Life to Level2 (50)");
            Press("Buy Extra life (200)");
            Press("Buy Hint pack (100)");

            // Reloading prefs and reading a new StateMachineData checks that the purchases were
            // saved, not just held in memory.
            Game.ReloadPlayerPrefs();
            var profile = new StateMachineData().ProfileManager.CurrentProfile;
            Assert.Equal(50, profile.Money);
            Assert.Equal(new[] { 1 }, profile.ItemList);
            Assert.Equal(BonusLevelType.Level2, profile.BonusLevel[BonusType.Life]);
            Assert.Equal(BonusLevelType.Level1, profile.BonusLevel[BonusType.Money]);

            Press("Back");
            Game.RunUntilScene("mainMenuState");
        }

        [Fact]
        public void ThePaywallUnlocksTheLaterSetsOnlyWhenTheStoreAnswersPaid()
        {
            MainMenuTests.EnterWithProfile("Alice");
            for (int sublevel = 1; sublevel <= 6; sublevel++)
            {
                Game.Data.ProfileManager.CompleteSublevel(Number(1, sublevel), 3);
            }
            // Completing all six sublevels of set 1 comes first; the paywall is then entered
            // straight through the state machine.
            MainMono._stateMachine.SetPaywallState();
            Game.RunUntilScene("paywallState");
            PlayerLoop.RunFrames(1);
            var secondSet = new Index1<LevelSet>(2);

            Press("Unlock all levels");
            // Without a paid answer the press must leave the flag unset and set 2 closed.
            Assert.False(Game.Data.SettingsManager.PurchaseUnlockAllLevels.Value);
            Assert.False(GameplayHelper.IsLevelSetOpen(Game.Data.ProfileManager, Game.Data.SettingsManager, secondSet));

            BillingService.SetAnswerPaidForTest(true);
            Press("Unlock all levels");
            // The paid answer is reset so it does not carry into other tests.
            BillingService.SetAnswerPaidForTest(false);
            Assert.True(GameplayHelper.IsLevelSetOpen(Game.Data.ProfileManager, Game.Data.SettingsManager, secondSet));

            Press("Back");
            Game.RunUntilScene("levelMenuState");
        }

        [Fact]
        public void TheTestMenuIsReachedFromTheSuperCheatPanelAndEntersEachState()
        {
            MainMenuTests.EnterWithProfile("Alice");
            Game.SwitchSuperCheats();
            Press("Test menu");
            Game.RunUntilScene("testMenuState");

            // Each pair is a button label and the scene it should reach; after each one the test
            // menu is restored through the state machine.
            foreach (var (button, scene) in new[] { ("Splash screen", "splashScreenState"), ("Main menu", "mainMenuState"), ("Level menu", "levelMenuState"),
                                                     ("Store", "storeState"), ("Paywall", "paywallState"), ("Editor", "editorState") })
            {
                PlayerLoop.RunFrames(1);
                Press(button);
                Game.RunUntilScene(scene);
                MainMono._stateMachine.SetTestMenuState();
                Game.RunUntilScene("testMenuState");
            }
        }
    }
}
