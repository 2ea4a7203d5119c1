/*
 * Drives the level menu for one level set, which is fixed when the controller is built from the
 * profile's current set. OnEnter fills the boxes and help text from the databases, then runs
 * ShowLevelSet, whose chained effect processes go to LevelMenuFxController. After that, OnUpdate
 * advances every panel and that fx controller each frame. The profile's ShownList of string keys
 * records what the player has already seen, so unlocks, stars, the next-set arrow, achievements
 * and main-set completion each animate only once. Clicks leave through the state machine; the
 * arrows first store the new current set in the profile.
 */
using System.Collections.Generic;
using System.Linq;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// Routes the level menu's panels: the boxes of the profile's current level set, the arrows to
    /// the other sets, the paywall and close buttons and the achievement window. On entering it
    /// plays, once, what changed since the menu was last shown.
    /// </summary>
    public class LevelMenuController : LevelBoxContainerGui.IListener, LevelArrowPanelGui.IListener, LevelTopLeftPanelGui.IListener,
                                       LevelTopRightPanelGui.IListener, AchievementPanelGui.IListener, LevelHelpPanelGui.IListener
    {
        private readonly LevelBoxContainerGui LevelBoxContainerGui;
        private readonly LevelArrowPanelGui LevelArrowPanelGui;
        private readonly LevelTopLeftPanelGui LevelTopLeftPanelGui;
        private readonly LevelTopRightPanelGui LevelTopRightPanelGui;
        private readonly LevelHelpPanelGui LevelHelpPanelGui;
        private readonly AchievementPanelGui AchievementPanelGui;
        private readonly LevelMenuFxController LevelMenuFxController;

        private readonly StateMachineData StateMachineData;
        private readonly IStateMachine StateMachine;
        /// <summary>
        /// Read once in the constructor, so later changes to the profile's current set do not move
        /// this menu.
        /// </summary>
        private readonly Index1<LevelSet> LevelIndex;

        public LevelMenuController(LevelBoxContainerGui levelBoxContainerGui, LevelArrowPanelGui levelArrowPanelGui, LevelTopLeftPanelGui levelTopLeftPanelGui,
            LevelTopRightPanelGui levelTopRightPanelGui, LevelHelpPanelGui levelHelpPanelGui, AchievementPanelGui achievementPanelGui,
            StateMachineData stateMachineData, IStateMachine stateMachine)
        {
            LevelBoxContainerGui = levelBoxContainerGui;
            LevelArrowPanelGui = levelArrowPanelGui;
            LevelTopLeftPanelGui = levelTopLeftPanelGui;
            LevelTopRightPanelGui = levelTopRightPanelGui;
            LevelHelpPanelGui = levelHelpPanelGui;
            AchievementPanelGui = achievementPanelGui;
            StateMachineData = stateMachineData;
            StateMachine = stateMachine;
            LevelIndex = ProfileManager.CurrentProfile.CurrentLevelSet;
            // RefreshPageDot is passed as a delegate so the fx controller can reapply the arrow
            // lock. The three panels are the ones its effects may reach.
            LevelMenuFxController = new LevelMenuFxController(levelBoxContainerGui, levelArrowPanelGui, achievementPanelGui, RefreshPageDot, stateMachineData, stateMachine);
        }

        private ProfileManager ProfileManager
        {
            get
            {
                return StateMachineData.ProfileManager;
            }
        }

        public void OnEnter(AnimationTriggerType closeButtonAnimation, AnimationTriggerType leftArrowButtonAnimation, AnimationTriggerType rightArrowButtonAnimation)
        {
            // This set's table from the game database gives the caption and the help text.
            var levelTable = DataBaseHelper.GetLevel(StateMachineData.DataBase, LevelIndex);
            LevelBoxContainerGui.SetCaption(levelTable.GetCaption());
            LevelHelpPanelGui.Show(levelTable.GetDescription());
            // ShowLevelSet stores the new shown keys before returning, so leaving the menu while
            // its effects still play does not replay them on the next visit.
            LevelMenuFxController.Execute(ShowLevelSet());

            LevelTopRightPanelGui.Play(closeButtonAnimation);
            LevelArrowPanelGui.LeftArrowButtonPlay(leftArrowButtonAnimation);
            LevelArrowPanelGui.RightArrowButtonPlay(rightArrowButtonAnimation);
            LevelTopLeftPanelGui.Show();
            LevelBoxContainerGui.ShowInstantly();
        }

        /// <summary>
        /// The boxes and the right arrow's lock follow the unlock rules; what opened or was won
        /// since the menu was last shown plays as a chain of effects, and is then kept as shown. A
        /// level set seen for the first time is shown as it is.
        /// </summary>
        private MoveResult ShowLevelSet()
        {
            var profile = ProfileManager.CurrentProfile;
            var settingsManager = StateMachineData.SettingsManager;
            // On a first view every shown value below equals the real one, so the boxes and stars
            // appear as they are and no unlock or star effect is queued.
            var firstView = !profile.ShownList.Contains("seen_" + LevelIndex);
            // Collects a key for everything that is true now, including what is about to animate;
            // SetShown receives the list at the end.
            var shownList = new List<string> { "seen_" + LevelIndex };
            var moveResult = new MoveResult();
            FxProcess previous = null;
            // Each process added through chain starts after the one added before it. They play in
            // that order: per sublevel the unlock then its stars, then the right arrow, then the
            // achievements, then main completion.
            System.Action<FxProcess> chain = fxProcess =>
            {
                moveResult.Add(fxProcess);
                if (previous != null)
                {
                    fxProcess.StartAfter(previous);
                }
                previous = fxProcess;
            };

            foreach (var sublevel in SetInfoHelper.SublevelSet)
            {
                var levelNumber = new LevelNumber(LevelIndex, sublevel);
                var open = GameplayHelper.IsSublevelOpen(ProfileManager, settingsManager, levelNumber);
                var starCount = profile.GetStarCount(levelNumber);
                var openKey = "open_" + LevelIndex + "_" + sublevel;
                var shownOpen = open && (firstView || profile.ShownList.Contains(openKey));
                // Shown stars count which star keys 1 to 3 exist. For example, with keys for stars
                // 1 and 2 and a real count of 3, the box shows 2 stars and a ribbon effect runs
                // from 2 to 3.
                var shownStarCount = firstView ? starCount : Enumerable.Range(1, 3).Count(star => profile.ShownList.Contains("star_" + LevelIndex + "_" + sublevel + "_" + star));

                var levelBoxGui = LevelBoxContainerGui.LevelBoxGuiArray[sublevel];
                // The box starts in its shown state, not its real one; the queued effects carry it
                // the rest of the way.
                levelBoxGui.Set(shownOpen ? SublevelStateType.Unlocked : SublevelStateType.Locked, shownStarCount, GetSublevelType(sublevel), levelNumber);
                // The puzzle sublevel gets a puzzle image. Other boxes get a picture only when the
                // level database holds that level number, so a missing level leaves its box
                // without one.
                if (sublevel == GameplayHelper.PuzzleSubevelIndex)
                {
                    levelBoxGui.SetPuzzleImage();
                }
                else if (StateMachineData.LevelDataBase.LevelList.Any(number => CompareHelper.IsEqual(number, levelNumber)))
                {
                    levelBoxGui.SetLevelData(StateMachineData.LevelDataBase.Get(levelNumber).LevelData);
                }

                // The unlock effect needs the box open now but not yet shown open. A box that is
                // not open simply shows locked, because shownOpen requires open.
                if (open && !shownOpen)
                {
                    chain(new SetSublevelStateFxProcess(levelNumber, SublevelStateType.Unlocked));
                }
                // Only a rise plays; if the star keys outnumber the real count, no effect is
                // queued.
                if (starCount > shownStarCount)
                {
                    chain(new ShowLentaFxProcess(levelNumber, shownStarCount, starCount));
                }
                if (open)
                {
                    shownList.Add(openKey);
                }
                // A star count of 0 adds no star keys.
                shownList.AddRange(Enumerable.Range(1, starCount).Select(star => "star_" + LevelIndex + "_" + sublevel + "_" + star));
            }

            // The next set's state mirrors the boxes: the real state comes from RightArrowLocked,
            // and the shown state from the "set_" key or a first view.
            var nextOpen = !RightArrowLocked();
            var nextKey = "set_" + LevelIndex.Plus(1);
            var shownNextOpen = nextOpen && (firstView || profile.ShownList.Contains(nextKey));
            LevelArrowPanelGui.SetLockVisible(!shownNextOpen);
            if (nextOpen && !shownNextOpen)
            {
                chain(new UnlockRightArrowFxProcess());
            }
            if (nextOpen)
            {
                // The key is only added when the next set really is open, so at the last set the
                // key built from LevelIndex.Plus(1) is never stored.
                shownList.Add(nextKey);
            }

            // Achievements not yet shown each get their own effect, even on a first view of the
            // set, since this check ignores firstView.
            foreach (var achievementIndex in profile.AchievementList.Where(achievement => !profile.ShownList.Contains("achievement_" + achievement)))
            {
                chain(new ShowAchievementFxProcess(achievementIndex));
                shownList.Add("achievement_" + achievementIndex);
            }

            var mainKey = "main_" + LevelIndex;
            if (GameplayHelper.MainSublevelsCompleted(profile, LevelIndex) && !profile.ShownList.Contains(mainKey))
            {
                // A first view records main completion silently, so entering an already finished
                // set for the first time plays no completion effect.
                if (!firstView)
                {
                    chain(new ShowMainLevelsCompleteFxProcess());
                }
                shownList.Add(mainKey);
            }

            ProfileManager.SetShown(shownList);
            return moveResult;
        }

        /// <summary>
        /// The puzzle index is checked before the bonus index; every other sublevel is Main.
        /// </summary>
        private static SublevelType GetSublevelType(Index1<SublevelSet> sublevel)
        {
            if (sublevel == GameplayHelper.PuzzleSubevelIndex)
            {
                return SublevelType.Puzzle;
            }
            return sublevel == GameplayHelper.BonusSubevelIndex ? SublevelType.Bonus : SublevelType.Main;
        }

        /// <summary>
        /// The next level set is locked, or there is none.
        /// </summary>
        private bool RightArrowLocked()
        {
            // At or past the last level set the left test is true, so IsLevelSetOpen is never
            // asked about an index beyond MaxIndex.
            return CompareHelper.GreaterOrEqual(LevelIndex, ProfileManager.LevelSet.MaxIndex) ||
                   !GameplayHelper.IsLevelSetOpen(ProfileManager, StateMachineData.SettingsManager, LevelIndex.Plus(1));
        }

        /// <summary>
        /// The level menu shows which sets can be reached by the right arrow's lock.
        /// </summary>
        private void RefreshPageDot(bool skipProcess)
        {
            // Uses the real lock state, not the shown one.
            LevelArrowPanelGui.SetLockVisible(RightArrowLocked());
        }

        /// <summary>
        /// Every panel and the fx controller advance by the same elapsed time each frame.
        /// </summary>
        public void OnUpdate(float elapse)
        {
            LevelBoxContainerGui.OnUpdate(elapse);
            LevelArrowPanelGui.OnUpdate(elapse);
            LevelTopLeftPanelGui.OnUpdate(elapse);
            LevelTopRightPanelGui.OnUpdate(elapse);
            LevelHelpPanelGui.OnUpdate(elapse);
            AchievementPanelGui.OnUpdate(elapse);
            LevelMenuFxController.OnUpdate(elapse);
        }

        /// <summary>
        /// Only the flagged buttons are hidden; the others stay as they are.
        /// </summary>
        public void OnExit(bool hideCloseButton, bool hideLeftArrowButton, bool hideRightArrowButton)
        {
            if (hideCloseButton)
            {
                LevelTopRightPanelGui.Hide();
            }
            if (hideLeftArrowButton)
            {
                LevelArrowPanelGui.LeftArrowButtonHide();
            }
            if (hideRightArrowButton)
            {
                LevelArrowPanelGui.RightArrowButtonHide();
            }
        }

        /// <summary>
        /// An open box plays its mosaic level, or the set's puzzle.
        /// </summary>
        public void OnLevelButtonClick(Index1<SublevelSet> index)
        {
            var levelNumber = new LevelNumber(LevelIndex, index);
            if (index == GameplayHelper.PuzzleSubevelIndex)
            {
                // The puzzle takes its start settings and background scene from the current level
                // set.
                StateMachine.SetPuzzleState(levelNumber, StateMachineData.DataBase.GetPuzzleStartSetting(LevelIndex), GameplayHelper.GetBackgroundScene(LevelIndex));
            }
            else
            {
                // LevelDataBase.Get indexes with the found position, so the clicked level number
                // must exist in the level database.
                GameplayHelper.SetMosaicState(StateMachine, StateMachineData.LevelDataBase.Get(levelNumber), false, false);
            }
        }

        /// <summary>
        /// A locked box only plays its sound.
        /// </summary>
        public void OnLevelButtonClickInactive(Index1<SublevelSet> index)
        {
        }

        public void OnLeftArrowButtonClick()
        {
            // The profile is updated before the switch, because this controller's constructor
            // reads the set from CurrentLevelSet.
            ProfileManager.SetCurrentLevelSet(LevelIndex.Plus(-1));
            GameplayHelper.SetLevelMenuState(StateMachine, ProfileManager);
        }

        public void OnRightArrowButtonClick()
        {
            ProfileManager.SetCurrentLevelSet(LevelIndex.Plus(1));
            GameplayHelper.SetLevelMenuState(StateMachine, ProfileManager);
        }

        /// <summary>
        /// A set locked for want of the purchase leads to the paywall.
        /// </summary>
        public void OnRightArrowButtonClickInactive()
        {
            // Once the purchase is made, a click on the locked arrow does nothing.
            if (!StateMachineData.SettingsManager.PurchaseUnlockAllLevels.Value)
            {
                StateMachine.SetPaywallState();
            }
        }

        public void OnPaywallButtonClick()
        {
            StateMachine.SetPaywallState();
        }

        public void OnCloseButtonClick()
        {
            GameplayHelper.SetMainMenuState(StateMachine);
        }

        public void OnAchievementOkButtonClick()
        {
            AchievementPanelGui.Hide();
        }
    }
}
