using System.Linq;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// The game's rules that span screens: which sublevels are which, the colour helpers, the
    /// state switches with their background scenes, and which level sets and sublevels are open.
    /// </summary>
    public static class GameplayHelper
    {
        /// <summary>
        /// Sublevels 1 to 6 of a level set are its main mosaic levels.
        /// </summary>
        public static readonly Index1<SublevelSet> BonusSubevelIndex = new Index1<SublevelSet>(7);
        public static readonly Index1<SublevelSet> PuzzleSubevelIndex = new Index1<SublevelSet>(8);
        public static readonly int MainSublevelCount = SetInfoHelper.SublevelSet.Count(IsMainSublevel);

        private const string MainMenuBackgroundScene = "mosaicBackground00";

        private static bool IsMainSublevel(Index1<SublevelSet> sublevel)
        {
            return sublevel != BonusSubevelIndex && sublevel != PuzzleSubevelIndex;
        }

        /// <summary>
        /// The sublevel's number counted over all level sets, e.g. set 2 sublevel 3 gives "11".
        /// </summary>
        public static string GetSublevelTotalNumber(LevelNumber levelNumber)
        {
            return ((levelNumber.Level.Value - 1) * SetInfoHelper.SublevelSet.Count + levelNumber.Sublevel.Value).ToString();
        }

        public static bool IsEmptyColor(Index1<LevelColorSlot> colorSlot)
        {
            return colorSlot == LevelColorSlot.EmptyColor();
        }

        public static bool NotEmptyColor(Index1<LevelColorSlot> colorSlot)
        {
            return !IsEmptyColor(colorSlot);
        }

        public static string GetBackgroundScene(Index1<LevelSet> levelIndex)
        {
            return "mosaicBackground" + Helper.Digit2(levelIndex.Value);
        }

        public static void SetMainMenuState(IStateMachine stateMachine)
        {
            stateMachine.SetMainMenuState(MainMenuBackgroundScene);
        }

        /// <summary>
        /// The level menu shows the current profile's level set.
        /// </summary>
        public static void SetLevelMenuState(IStateMachine stateMachine, ProfileManager profileManager)
        {
            stateMachine.SetLevelMenuState(GetBackgroundScene(profileManager.CurrentProfile.CurrentLevelSet));
        }

        public static void SetMosaicState(IStateMachine stateMachine, LevelPair levelPair, bool autoComplete, bool fromEditor)
        {
            stateMachine.SetMosaicState(levelPair, GetBackgroundScene(levelPair.LevelNumber.Level), autoComplete, fromEditor);
        }

        public static bool LevelMenuLeftArrowButtonVisible(ProfileManager profileManager)
        {
            return CompareHelper.Greater(profileManager.CurrentProfile.CurrentLevelSet, profileManager.LevelSet.MinIndex);
        }

        public static bool LevelMenuRightArrowButtonVisible(ProfileManager profileManager)
        {
            return CompareHelper.Less(profileManager.CurrentProfile.CurrentLevelSet, profileManager.LevelSet.MaxIndex);
        }

        public static bool MainSublevelsCompleted(Profile profile, Index1<LevelSet> levelIndex)
        {
            return SetInfoHelper.SublevelSet.Where(IsMainSublevel).All(sublevel => profile.GetStarCount(new LevelNumber(levelIndex, sublevel)) > 0);
        }

        /// <summary>
        /// The first level set is open; each later one once the main levels of the one before are
        /// completed, and only with the "unlock all levels" purchase.
        /// </summary>
        public static bool IsLevelSetOpen(ProfileManager profileManager, SettingsManager settingsManager, Index1<LevelSet> levelIndex)
        {
            return levelIndex == profileManager.LevelSet.MinIndex ||
                   (settingsManager.PurchaseUnlockAllLevels.Value && MainSublevelsCompleted(profileManager.CurrentProfile, levelIndex.Plus(-1)));
        }

        /// <summary>
        /// In an open level set the main sublevels open one after another; the bonus and puzzle
        /// sublevels open once all main ones are completed.
        /// </summary>
        public static bool IsSublevelOpen(ProfileManager profileManager, SettingsManager settingsManager, LevelNumber levelNumber)
        {
            if (!IsLevelSetOpen(profileManager, settingsManager, levelNumber.Level))
            {
                return false;
            }
            var profile = profileManager.CurrentProfile;
            if (!IsMainSublevel(levelNumber.Sublevel))
            {
                return MainSublevelsCompleted(profile, levelNumber.Level);
            }
            return levelNumber.Sublevel == SetInfoHelper.SublevelSet.MinIndex ||
                   profile.GetStarCount(new LevelNumber(levelNumber.Level, levelNumber.Sublevel.Plus(-1))) > 0;
        }
    }
}
