/*
 * Each device setting is a Setting read from PlayerPrefs when the manager is built, with the
 * default used when the key is absent; bools are stored as the ints 1 and 0. The current profile
 * index is kept the same way, by hand. Each profile slot uses two keys, one for the name and one
 * for the serialized profile, each made by appending the slot index to a prefix.
 * LoadProfileRecord, SaveProfile and ResetAllProfile read, write and clear those keys.
 */
using UnityEngine;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// The settings of this device and the profile slots, kept in PlayerPrefs so they last across
    /// runs.
    /// </summary>
    public class SettingsManager
    {
        private const string CurrentProfileIndexKey = "CurrentProfileIndex";
        private const string ProfileKey = "Profile";
        private const string ProfileNameKey = "ProfileName";

        public readonly Setting<float> SoundVolume = new Setting<float>("SoundVolume", 1f, PlayerPrefs.GetFloat, PlayerPrefs.SetFloat);
        public readonly Setting<float> MusicVolume = new Setting<float>("MusicVolume", 1f, PlayerPrefs.GetFloat, PlayerPrefs.SetFloat);
        public readonly Setting<int> GameplayTrack = new Setting<int>("GameplayTrack", 0, PlayerPrefs.GetInt, PlayerPrefs.SetInt);
        public readonly Setting<bool> UseCustomCursor = new Setting<bool>("UseCustomCursor", true, GetBool, SetBool);
        public readonly Setting<bool> PurchaseUnlockAllLevels = new Setting<bool>("PurchaseUnlockAllLevels", false, GetBool, SetBool);

        private Index1<ProfileSet> CurrentProfileIndexValue;

        public SettingsManager()
        {
            // With no stored value, the first index of the profile set is selected.
            CurrentProfileIndexValue = new Index1<ProfileSet>(PlayerPrefs.GetInt(CurrentProfileIndexKey, SetInfoHelper.ProfileSet.MinIndex.Value));
        }

        public Index1<ProfileSet> CurrentProfileIndex
        {
            get
            {
                return CurrentProfileIndexValue;
            }
            set
            {
                CurrentProfileIndexValue = value;
                PlayerPrefs.SetInt(CurrentProfileIndexKey, value.Value);
            }
        }

        /// <summary>
        /// The profile kept in a slot; an empty slot gives an undefined record.
        /// </summary>
        public ProfileRecord LoadProfileRecord(Index1<ProfileSet> index)
        {
            // A slot counts as filled when its name key exists.
            if (!PlayerPrefs.HasKey(ProfileNameKey + index))
            {
                return new ProfileRecord(null);
            }
            // Profile.Read rebuilds the profile from the stored name and the text that
            // Profile.Write produced in SaveProfile.
            return new ProfileRecord(Profile.Read(PlayerPrefs.GetString(ProfileNameKey + index), PlayerPrefs.GetString(ProfileKey + index)));
        }

        /// <summary>
        /// A null profile empties the slot.
        /// </summary>
        public void SaveProfile(Index1<ProfileSet> index, Profile profile)
        {
            if (profile == null)
            {
                // Both keys are removed, so LoadProfileRecord then sees the slot as empty.
                PlayerPrefs.DeleteKey(ProfileNameKey + index);
                PlayerPrefs.DeleteKey(ProfileKey + index);
            }
            else
            {
                PlayerPrefs.SetString(ProfileNameKey + index, profile.PlayerName);
                PlayerPrefs.SetString(ProfileKey + index, profile.Write());
            }
        }

        /// <summary>
        /// Empties every profile slot and selects the first; volumes, music and the purchase stay.
        /// </summary>
        public void ResetAllProfile()
        {
            foreach (var index in SetInfoHelper.ProfileSet)
            {
                SaveProfile(index, null);
            }
            // Setting the property also writes the index to PlayerPrefs.
            CurrentProfileIndex = SetInfoHelper.ProfileSet.MinIndex;
        }

        private static bool GetBool(string key, bool defaultValue)
        {
            // Any stored value other than 0 reads as true.
            return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
        }

        private static void SetBool(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }
    }
}
