/*
 * Checks the services that StateMachineData builds: settings and profiles saved through player
 * prefs and read back by a new instance after Game.ReloadPlayerPrefs, the rules that open
 * sublevels and level sets, sounds and music, LogMessager output, the unlock purchase and the
 * cheat key chord. Most tests call Game.Reset first so nothing carries over from earlier tests.
 * The logging test instead swaps the console writers and restores them in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Billing;
using DataBaseLib;
using GameLogic;
using UnityEngine;
using Utils;
using Xunit;

namespace Tests
{
    public class ServicesTests
    {
        static LevelNumber Number(int level, int sublevel)
        {
            return new LevelNumber(new Index1<LevelSet>(level), new Index1<SublevelSet>(sublevel));
        }

        [Fact]
        public void SettingsAreKeptAcrossRuns()
        {
            Game.Reset();
            var settings = new StateMachineData().SettingsManager;
            Assert.Equal((1f, 1f, true, 0), (settings.SoundVolume.Value, settings.MusicVolume.Value, settings.UseCustomCursor.Value, settings.CurrentProfileIndex.Value));

            settings.SoundVolume.Value = 0.25f;
            settings.MusicVolume.Value = 0.75f;
            settings.UseCustomCursor.Value = false;
            settings.CurrentProfileIndex = new Index1<ProfileSet>(3);
            // A new StateMachineData built after the reload sees only what was saved.
            Game.ReloadPlayerPrefs();

            var read = new StateMachineData().SettingsManager;
            Assert.Equal((0.25f, 0.75f, false, 3), (read.SoundVolume.Value, read.MusicVolume.Value, read.UseCustomCursor.Value, read.CurrentProfileIndex.Value));
        }

        [Fact]
        public void ProfilesAreCreatedSelectedRemovedAndResetByTheirRules()
        {
            Game.Reset();
            var data = new StateMachineData();
            var profiles = data.ProfileManager;
            Assert.True(profiles.CurrentProfileRecord.IsUndef());
            Assert.Null(profiles.CurrentProfile);

            profiles.Create("Alice");
            profiles.Create("Bob");
            Assert.Equal(ProfilePanelGui.CreateProfileResult.Empty, profiles.CheckPlayerName(" "));
            Assert.Equal(ProfilePanelGui.CreateProfileResult.ExistName, profiles.CheckPlayerName("Alice"));
            Assert.Equal(ProfilePanelGui.CreateProfileResult.Ok, profiles.CheckPlayerName("Carol"));
            // Creating a profile makes it the current one. A blank name and an existing name are
            // both refused.
            Assert.Equal("Bob", profiles.CurrentProfile.PlayerName);

            // Setting the index in the settings switches the current profile to the first one
            // created.
            data.SettingsManager.CurrentProfileIndex = new Index1<ProfileSet>(0);
            profiles.SetGameplayMode(GameplayMode.Expert);
            profiles.CompleteSublevel(Number(1, 1), 1);
            // The money reward is still open after a 1-star finish and closes once 3 stars are
            // earned. A later 2-star finish keeps the 3, and money ends at 130.
            Assert.True(profiles.ExistMoneyReward(Number(1, 1)));
            profiles.CompleteSublevel(Number(1, 1), 3);
            profiles.CompleteSublevel(Number(1, 1), 2);
            profiles.CompleteSublevel(Number(1, 8), 3);
            Assert.False(profiles.ExistMoneyReward(Number(1, 1)));
            Assert.Equal(3, profiles.CurrentProfile.GetStarCount(Number(1, 1)));
            Assert.Equal(100 + 30, profiles.CurrentProfile.Money);

            var heart = data.LevelDataBase.Get(Number(1, 1)).LevelData;
            var levelProgress = new LevelProgress(heart, Number(1, 1), profiles.CurrentProfile.BonusLevel, true, GameplayMode.Normal, profiles, data.DataBase);
            // Repeats the same bot move until the result's First is true. The run leaves a
            // MistakeCount of 1, which the reload below reads back.
            while (!levelProgress.MakeMove(new BotMove(new Index2<LevelGrid>(0, 3), new Index1<LevelColorSlot>(0), ClickMode.SetColor)).First)
            {
            }

            Game.ReloadPlayerPrefs();
            var read = new StateMachineData().ProfileManager;
            // Only defined records are listed; empty slots are skipped.
            Assert.Equal(new[] { "Alice", "Bob" }, read.ProfileRecord.Where(record => record.IsDef()).Select(record => record.Profile.PlayerName));
            var alice = read.CurrentProfile;
            Assert.Equal(("Alice", GameplayMode.Expert, 130, 3, 1), (alice.PlayerName, alice.GameplayMode, alice.Money, alice.GetStarCount(Number(1, 8)), alice.MistakeCount));

            read.Reset();
            // Reset clears money and stars but keeps the player name and gameplay mode.
            Assert.Equal(("Alice", GameplayMode.Expert, 0, 0), (read.CurrentProfile.PlayerName, read.CurrentProfile.GameplayMode, read.CurrentProfile.Money, read.CurrentProfile.StarCount.Count));

            // Removing the current profile makes the remaining one current and lets a profile be
            // created again.
            read.Remove(new Index1<ProfileSet>(0));
            Assert.Equal("Bob", read.CurrentProfile.PlayerName);
            Assert.True(read.EnableCreate());
        }

        [Fact]
        public void SublevelsAndLevelSetsOpenInOrderAndLaterSetsNeedThePurchase()
        {
            Game.Reset();
            var data = new StateMachineData();
            var profiles = data.ProfileManager;
            var settings = data.SettingsManager;
            profiles.Create("Alice");
            Func<int, int, bool> open = (level, sublevel) => GameplayHelper.IsSublevelOpen(profiles, settings, Number(level, sublevel));

            // At first only sublevel 1 of set 1 is open. Finishing 1–5 opens 6, and finishing 6
            // opens both 7 and 8 and grants achievement 0.
            Assert.True(open(1, 1));
            Assert.False(open(1, 2));
            Assert.False(open(2, 1));
            Assert.False(GameplayHelper.LevelMenuLeftArrowButtonVisible(profiles));
            Assert.True(GameplayHelper.LevelMenuRightArrowButtonVisible(profiles));

            for (int sublevel = 1; sublevel <= 5; sublevel++)
            {
                profiles.CompleteSublevel(Number(1, sublevel), 1);
            }
            Assert.True(open(1, 6));
            Assert.False(open(1, 7));
            Assert.False(open(1, 8));

            profiles.CompleteSublevel(Number(1, 6), 1);
            Assert.True(open(1, 7));
            Assert.True(open(1, 8));
            Assert.Contains(new Index1<AchievementSet>(0), profiles.CurrentProfile.AchievementList);
            Assert.False(open(2, 1));

            // Set 2 stays closed until the purchase flag is set. Even then only its first sublevel
            // opens, and set 3 stays closed.
            settings.PurchaseUnlockAllLevels.Value = true;
            Assert.True(open(2, 1));
            Assert.False(open(2, 2));
            Assert.False(open(3, 1));
        }

        [Fact]
        public void EverySoundPlaysAndMusicFollowsItsTypeAndTheVolumes()
        {
            Game.Reset();
            var data = new StateMachineData();
            var sounds = data.SoundManager;
            // Every SoundType must play without throwing.
            foreach (var soundType in Enum.GetValues<SoundType>())
            {
                sounds.Play(soundType);
            }
            Assert.EndsWith("positive", sounds.Play(SoundType.CorrectAnswer).AudioSource.clip.name);
            Assert.EndsWith("negative", sounds.Play(SoundType.WrongAswer).AudioSource.clip.name);
            var preview = sounds.Play(SoundType.MenuSetSoundVolume);
            sounds.OnUpdate(0);
            Assert.True(preview.AudioSource.isPlaying);

            var music = GameObject.Find("SoundManager").GetComponent<AudioSource>();
            sounds.PlayMusic(MusicType.Menu);
            Assert.Equal("HGL10-SummerFunWhistle-Chursin", music.clip.name);
            sounds.PlayMusic(MusicType.Gameplay);
            Assert.Equal("PV04-DecemberAmbient-Lasswell-96", music.clip.name);
            // The gameplay track setting stays at 1 across updates.
            Assert.Equal(1, data.SettingsManager.GameplayTrack.Value);
            sounds.OnUpdate(0.1f);
            sounds.OnUpdate(0.1f);
            Assert.Equal(1, data.SettingsManager.GameplayTrack.Value);

            sounds.SetSoundVolume(0.4f);
            sounds.MusicVolume = 0.3f;
            // The sound volume reaches sources that are already playing. The music volume goes to
            // the music source and into the settings.
            Assert.Equal((0.4f, 0.3f, 0.3f), (preview.AudioSource.volume, music.volume, data.SettingsManager.MusicVolume.Value));

            sounds.PlayMusic(MusicType.None);
            Assert.Null(music.clip);
            sounds.StopAndDespawn(preview);
            // Compared with == because a destroyed Unity object only equals null through Unity's
            // own operator, which Assert.Null would not use.
            Assert.True(preview.AudioSource == null);
        }

        [Fact]
        public void FrameLinesAreWrittenOnlyWithAnErrorInTheirFrameAndQuitIsLoggedOnce()
        {
            var output = new StringWriter();
            var error = new StringWriter();
            var (consoleOut, consoleError) = (Console.Out, Console.Error);
            Console.SetOut(output);
            Console.SetError(error);
            try
            {
                var log = new LogMessager();
                // Frame lines are held back. OnUpdate drops the previous frame's lines, and an
                // Error writes the current frame's lines to the error stream before the exception.
                // Log writes straight to output.
                log.LogFrame(LogMessageType.StateMachine, "old frame");
                log.OnUpdate();
                log.LogFrame(LogMessageType.StateMachine, "Unlocked", "MainMenuState");
                log.Log(LogMessageType.Test, "at once");
                log.Error("Exception: ", new InvalidOperationException("broken"), StateMachine.StateMachinePhase.ProcessState);
                log.OnApplicationQuit();
                // OnApplicationQuit is called twice, but "Application quit" is written once.
                log.OnApplicationQuit();
            }
            finally
            {
                Console.SetOut(consoleOut);
                Console.SetError(consoleError);
            }

            Assert.Equal(new[] { "[Test] at once", "Application quit" }, output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
            Assert.StartsWith("[StateMachine] Unlocked MainMenuState" + Environment.NewLine + "Exception: System.InvalidOperationException: broken", error.ToString());
            Assert.Contains("(ProcessState)", error.ToString());
            Assert.DoesNotContain("old frame", error.ToString());
        }

        [Fact]
        public void TheUnlockPurchaseStaysUnpaidUntilTheStoreAnswersPaid()
        {
            Game.Reset();
            var data = new StateMachineData();

            // The purchase fails, and the flag stays off, until the store answers paid.
            Assert.False(data.PurchaseManager.BuyUnlockAllLevels(data.SettingsManager));
            Assert.False(data.SettingsManager.PurchaseUnlockAllLevels.Value);

            BillingService.SetAnswerPaidForTest(true);
            Assert.True(data.PurchaseManager.BuyUnlockAllLevels(data.SettingsManager));
            Assert.True(data.SettingsManager.PurchaseUnlockAllLevels.Value);
            // Resets the store's answer so later tests start unpaid.
            BillingService.SetAnswerPaidForTest(false);
        }

        [Fact]
        public void TheKeyChordSwitchesCheatsAndCheatKeysWorkOnlyWhileTheyAreOn()
        {
            Game.Reset();
            var cheats = new StateMachineData().CheatManager;
            // P alone does nothing while cheats are off.
            Input.SetKey(KeyCode.P, true);
            cheats.OnUpdate(0);
            Assert.False(cheats.GetCheatKey(KeyCode.P));

            Input.SetKey(KeyCode.LeftControl, true);
            Input.SetKey(KeyCode.LeftShift, true);
            Input.SetKey(KeyCode.C, true);
            // Ctrl+Shift+C makes cheat keys answer at once, but super cheat is still off.
            // CheatEnabled reads true after the next frame, and S then turns super cheat on.
            cheats.OnUpdate(0);
            Assert.True(cheats.GetCheatKey(KeyCode.P));
            Assert.False(cheats.SuperCheatEnabled);

            PlayerLoop.RunFrames(1);
            cheats.OnUpdate(0);
            Assert.True(cheats.CheatEnabled);

            Input.SetKey(KeyCode.S, true);
            cheats.OnUpdate(0);
            Assert.True(cheats.SuperCheatEnabled);

            Input.SetKey(KeyCode.P, false);
            // GetCheatKey follows the held key, so releasing P makes it false.
            Assert.False(cheats.GetCheatKey(KeyCode.P));
            PlayerLoop.RunFrames(1);
            Input.SetKey(KeyCode.C, false);
            PlayerLoop.RunFrames(1);
            // Releasing C and pressing it again, with Ctrl+Shift still held, turns both cheat
            // modes off.
            Input.SetKey(KeyCode.C, true);
            cheats.OnUpdate(0);
            Assert.False(cheats.CheatEnabled);
            Assert.False(cheats.SuperCheatEnabled);
            // Releases every key the test held so later tests start with no input.
            foreach (var key in new[] { KeyCode.C, KeyCode.S, KeyCode.LeftControl, KeyCode.LeftShift })
            {
                Input.SetKey(key, false);
            }
        }
    }
}
