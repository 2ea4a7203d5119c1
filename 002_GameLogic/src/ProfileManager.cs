using System;
using System.Collections.Generic;
using System.Linq;
using DataBaseLib;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// The rules of the profiles in the five slots that SettingsManager keeps; the current profile
    /// is always read from its slot, so a change made through the settings is seen at once.
    /// </summary>
    public class ProfileManager : IMosaicProfileManager
    {
        private readonly SettingsManager SettingsManager;
        private readonly DataBase DataBase;

        public readonly LevelSet LevelSet;

        public ProfileManager(LogMessager logMessager, SettingsManager settingsManager, DataBase dataBase, System.Random random)
        {
            SettingsManager = settingsManager;
            DataBase = dataBase;
            LevelSet = new LevelSet(dataBase.LevelTable.Count);
        }

        public Array1<ProfileSet, ProfileRecord> ProfileRecord
        {
            get
            {
                var profileRecord = new Array1<ProfileSet, ProfileRecord>(SetInfoHelper.ProfileSet);
                foreach (var index in profileRecord.TraverseIndex())
                {
                    profileRecord[index] = SettingsManager.LoadProfileRecord(index);
                }
                return profileRecord;
            }
        }

        public ProfileRecord CurrentProfileRecord
        {
            get
            {
                return SettingsManager.LoadProfileRecord(SettingsManager.CurrentProfileIndex);
            }
        }

        /// <summary>
        /// Null when the current slot is empty. A change to it is kept only through this class.
        /// </summary>
        public Profile CurrentProfile
        {
            get
            {
                return CurrentProfileRecord.Profile;
            }
        }

        public bool EnableCreate()
        {
            return ProfileRecord.Any(record => record.IsUndef());
        }

        public ProfilePanelGui.CreateProfileResult CheckPlayerName(string playerName)
        {
            if (string.IsNullOrWhiteSpace(playerName))
            {
                return ProfilePanelGui.CreateProfileResult.Empty;
            }
            if (ProfileRecord.Any(record => record.IsDef() && record.Profile.PlayerName == playerName))
            {
                return ProfilePanelGui.CreateProfileResult.ExistName;
            }
            return ProfilePanelGui.CreateProfileResult.Ok;
        }

        /// <summary>
        /// The new profile goes to the first empty slot and becomes the current one.
        /// </summary>
        public void Create(string playerName)
        {
            var index = ProfileRecord.FindIndex(record => record.IsUndef()).Value;
            SettingsManager.SaveProfile(index, new Profile(playerName));
            SettingsManager.CurrentProfileIndex = index;
        }

        /// <summary>
        /// Removing the current profile makes the first one left current, if any is left.
        /// </summary>
        public void Remove(Index1<ProfileSet> index)
        {
            SettingsManager.SaveProfile(index, null);
            if (index == SettingsManager.CurrentProfileIndex)
            {
                var defined = ProfileRecord.FindIndex(record => record.IsDef());
                if (defined.IsJust)
                {
                    SettingsManager.CurrentProfileIndex = defined.Value;
                }
            }
        }

        /// <summary>
        /// The current profile starts again; its name and difficulty stay.
        /// </summary>
        public void Reset()
        {
            var profile = CurrentProfile;
            Save(new Profile(profile.PlayerName) { GameplayMode = profile.GameplayMode });
        }

        public void SetGameplayMode(GameplayMode gameplayMode)
        {
            var profile = CurrentProfile;
            profile.GameplayMode = gameplayMode;
            Save(profile);
        }

        public void SetCurrentLevelSet(Index1<LevelSet> levelIndex)
        {
            var profile = CurrentProfile;
            profile.CurrentLevelSet = levelIndex;
            Save(profile);
        }

        /// <summary>
        /// Keeps that the level menu has shown these; the current profile's record of it.
        /// </summary>
        public void SetShown(IEnumerable<string> shownList)
        {
            var profile = CurrentProfile;
            profile.ShownList.UnionWith(shownList);
            Save(profile);
        }

        /// <summary>
        /// A sublevel pays its reward the first time it is completed with at least 2 stars.
        /// </summary>
        public bool ExistMoneyReward(LevelNumber levelNumber)
        {
            return CurrentProfile.GetStarCount(levelNumber) < 2;
        }

        /// <summary>
        /// Keeps the best stars, pays the reward if one is due and gains the achievements whose
        /// level sets are now complete.
        /// </summary>
        public void CompleteSublevel(LevelNumber levelNumber, int starCount)
        {
            var profile = CurrentProfile;
            if (profile.GetStarCount(levelNumber) < 2 && starCount >= 2)
            {
                profile.Money += GetMoneyReward(levelNumber);
            }
            profile.StarCount[levelNumber] = Math.Max(profile.GetStarCount(levelNumber), starCount);

            foreach (var achievement in DataBase.AchievementTable.Values)
            {
                var achievementIndex = new Index1<AchievementSet>(achievement.Index);
                if (!profile.AchievementList.Contains(achievementIndex) &&
                    achievement.LevelNumber.All(level => GameplayHelper.MainSublevelsCompleted(profile, new Index1<LevelSet>(int.Parse(level)))))
                {
                    profile.AchievementList.Add(achievementIndex);
                }
            }
            Save(profile);
        }

        public void AddMoney(int money)
        {
            var profile = CurrentProfile;
            profile.Money += money;
            Save(profile);
        }

        /// <summary>
        /// Buys the item once, if the money covers its price; false, and no change, otherwise.
        /// </summary>
        public bool BuyItem(ItemTable item)
        {
            var profile = CurrentProfile;
            if (profile.ItemList.Contains(item.Index) || item.Price > profile.Money)
            {
                return false;
            }
            profile.Money -= item.Price;
            profile.ItemList.Add(item.Index);
            Save(profile);
            return true;
        }

        /// <summary>
        /// Raises the bonus one level, if it is below level 3 and the money covers the price;
        /// false, and no change, otherwise.
        /// </summary>
        public bool UpgradeBonus(BonusType bonusType)
        {
            var profile = CurrentProfile;
            var bonusLevelType = profile.BonusLevel[bonusType];
            if (bonusLevelType == BonusLevelType.Level3 || GetUpgradePrice(bonusType, bonusLevelType) > profile.Money)
            {
                return false;
            }
            profile.Money -= GetUpgradePrice(bonusType, bonusLevelType);
            profile.BonusLevel[bonusType] = bonusLevelType + 1;
            Save(profile);
            return true;
        }

        /// <summary>
        /// Some bonus below level 3 whose next level the money covers.
        /// </summary>
        public bool ExistBonusToUpgrade()
        {
            var profile = CurrentProfile;
            return profile.BonusLevel.Any(bonus => bonus.Value != BonusLevelType.Level3 && GetUpgradePrice(bonus.Key, bonus.Value) <= profile.Money);
        }

        /// <summary>
        /// Some item not bought yet that the money covers.
        /// </summary>
        public bool ExistItemToBuy()
        {
            var profile = CurrentProfile;
            return DataBase.ItemTable.Values.Any(item => !profile.ItemList.Contains(item.Index) && item.Price <= profile.Money);
        }

        /// <summary>
        /// Every sublevel of every level set with 3 stars.
        /// </summary>
        public void CheatCompleteAll()
        {
            foreach (var level in LevelSet)
            {
                foreach (var sublevel in SetInfoHelper.SublevelSet)
                {
                    CompleteSublevel(new LevelNumber(level, sublevel), 3);
                }
            }
        }

        public void AddMistake(LevelNumber levelNumber)
        {
            var profile = CurrentProfile;
            profile.MistakeCount++;
            Save(profile);
        }

        public int GetUpgradePrice(BonusType bonusType, BonusLevelType bonusLevelType)
        {
            var bonus = DataBase.GetBonus(bonusType);
            return bonusLevelType == BonusLevelType.Level1 ? bonus.PriceL2 : bonus.PriceL3;
        }

        private int GetMoneyReward(LevelNumber levelNumber)
        {
            var level = DataBaseHelper.GetLevel(DataBase, levelNumber.Level);
            if (levelNumber.Sublevel == GameplayHelper.BonusSubevelIndex)
            {
                return level.MoneyBonus;
            }
            if (levelNumber.Sublevel == GameplayHelper.PuzzleSubevelIndex)
            {
                return level.MoneyPuzzle;
            }
            return level.MoneyMain;
        }

        private void Save(Profile profile)
        {
            SettingsManager.SaveProfile(SettingsManager.CurrentProfileIndex, profile);
        }
    }
}
