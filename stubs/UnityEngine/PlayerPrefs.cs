// Stand-in for the engine: saved settings, in a file under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>
        /// Each value is stored as its kind ('i', 'f' or 's'), a colon and its text.
        /// </summary>
        private static Dictionary<string, string> Values;
        private static string LoadedFrom;

        /// <summary>
        /// The engine keeps these settings in a platform store such as the registry on Windows, not
        /// in a JSON file under persistentDataPath.
        /// </summary>
        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        public static int GetInt(string key, int defaultValue = 0)
        {
            return TryGet(key, 'i', out string text) ? int.Parse(text, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return TryGet(key, 'f', out string text) ? float.Parse(text, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return TryGet(key, 's', out string text) ? text : defaultValue;
        }

        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));

        public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));

        public static void SetString(string key, string value) => Set(key, 's', value);

        public static bool HasKey(string key) => Load().ContainsKey(key);

        public static void DeleteKey(string key)
        {
            Load().Remove(key);
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Load()));
        }

        private static bool TryGet(string key, char kind, out string text)
        {
            text = null;
            if (Load().TryGetValue(key, out string stored) && stored[0] == kind)
            {
                text = stored.Substring(2);
            }
            return text != null;
        }

        /// <summary>
        /// Set and DeleteKey write the whole file at once here, whereas the engine holds changes in
        /// memory until Save is called or the application quits.
        /// </summary>
        private static void Set(string key, char kind, string text)
        {
            Load()[key] = kind + ":" + text;
            Save();
        }

        /// <summary>
        /// Read again when the data folder has changed.
        /// </summary>
        private static Dictionary<string, string> Load()
        {
            if (Values == null || LoadedFrom != FilePath)
            {
                LoadedFrom = FilePath;
                Values = File.Exists(FilePath)
                    ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                    : new Dictionary<string, string>();
            }
            return Values;
        }
    }
}
