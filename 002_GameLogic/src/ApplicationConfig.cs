/*
 * Holds startup settings read from a config text that the Config base parses into Dictionary, a
 * map from each key to a list of values. Only the first value of a key is used. Every key is
 * optional except language, whose absence or unknown value throws. The language code becomes a
 * desktop or mobile variant depending on PlatformHelper.IsMobile, and Inited reports whether the
 * three required paths were supplied.
 */
using System;
using System.Linq;
using DataBaseLib;
using Utils;

namespace GameLogic
{
    public class ApplicationConfig : Config
    {
        private const string DataBasePathParam = "database_path";
        private const string UseUnityResourceParam = "use_unity_resource";
        private const string LocalizationFileParam = "localization_file";
        private const string PaletteFileParam = "palette_file";
        private const string LevelDataBasePathParam = "level_database_path";
        private const string LanguageParam = "language";

        public readonly string DataBasePath;
        public readonly bool UseUnityResource;
        public readonly string LocalizationFile;
        public readonly string PaletteFile;
        public readonly string LevelDataBasePath;
        public readonly Language Language;

        /// <summary>
        /// Leaves every field at its default, Language included, and parses nothing.
        /// </summary>
        public ApplicationConfig()
        {
        }

        /// <summary>
        /// Sets only the two given values, so Inited still returns false because LevelDataBasePath
        /// and PaletteFile stay null.
        /// </summary>
        public ApplicationConfig(string dataBasePath, bool useUnityResource)
        {
            DataBasePath = dataBasePath;
            UseUnityResource = useUnityResource;
        }

        public ApplicationConfig(string fileText) : base(fileText)
        {
            if (Dictionary.ContainsKey(DataBasePathParam))
            {
                DataBasePath = Dictionary[DataBasePathParam].FirstOrDefault();
            }
            if (Dictionary.ContainsKey(LevelDataBasePathParam))
            {
                LevelDataBasePath = Dictionary[LevelDataBasePathParam].FirstOrDefault(); ;
            }
            // Only the exact lowercase text "true" turns this on; "True", "1" or a missing key
            // leave it false.
            if (Dictionary.ContainsKey(UseUnityResourceParam))
            {
                string stringUseUnityResource = Dictionary[UseUnityResourceParam].FirstOrDefault();
                if (stringUseUnityResource == "true")
                {
                    UseUnityResource = true;
                }
            }
            if (Dictionary.ContainsKey(LocalizationFileParam))
            {
                LocalizationFile = Dictionary[LocalizationFileParam].FirstOrDefault(); ;
            }
            if (Dictionary.ContainsKey(PaletteFileParam))
            {
                PaletteFile = Dictionary[PaletteFileParam].FirstOrDefault(); ;
            }
            // Language is the only required key: without it construction throws even when every
            // path was found.
            if (Dictionary.ContainsKey(LanguageParam))
            {
                string stringLanguage = Dictionary[LanguageParam].FirstOrDefault();
                Language = LanguageFromString(stringLanguage, PlatformHelper.IsMobile());
            }
            else
            {
                throw new Exception("Language undefined in config file");
            }
        }

        /// <summary>
        /// Matches case-sensitively, so "en" on a mobile platform gives EnMobile, while "EN" or
        /// null falls to the default branch and throws.
        /// </summary>
        private static Language LanguageFromString(string language, bool mobile)
        {
            if (mobile)
            {
                switch (language)
                {
                    case "en":
                        return DataBaseLib.Language.EnMobile;
                    case "ru":
                        return DataBaseLib.Language.RuMobile;
                    case "jp":
                        return DataBaseLib.Language.JpMobile;
                    default:
                        throw new Exception(string.Format("Unknown language {0}", Helper.Envelope(language)));
                }
            }

            switch (language)
            {
                case "en":
                    return DataBaseLib.Language.En;
                case "ru":
                    return DataBaseLib.Language.Ru;
                case "jp":
                    return DataBaseLib.Language.Jp;
                default:
                    throw new Exception(string.Format("Unknown language {0}", Helper.Envelope(language)));
            }
        }

        /// <summary>
        /// LocalizationFile and Language are not checked here, so a config with the three paths but
        /// no localization file still counts as ready.
        /// </summary>
        public bool Inited()
        {
            return DataBasePath != null &&
                LevelDataBasePath != null &&
                PaletteFile != null;
        }
    }
}
