/*
 * Builds and holds every shared service the states use, in dependency order, and provides
 * localized text lookup. Settings are read from config.txt under streaming assets. They decide
 * whether resources come from a Unity resource loader or the streaming-assets loader itself. The
 * database, optional localization file, level database and managers are then created from that
 * configuration.
 */
using DataBaseLib;
using System;
using UnityEngine;

namespace GameLogic
{
    public class StateMachineData : ILocalizer
    {
        /// <summary>
        /// Shared random source, which is also handed to ProfileManager.
        /// </summary>
        public readonly System.Random Random;

        public readonly IResourceLoader StreamingAssetsLoader;

        public readonly ResourceReferenceManager ResourceReferenceManager;

        public readonly ApplicationConfig ApplicationConfig;

        public readonly DataBase DataBase;

        public readonly PaletteData PaletteData;

        public readonly LevelDataBase LevelDataBase;

        public readonly SettingsManager SettingsManager;

        public readonly CursorManager CursorManager;

        public readonly LogMessager LogMessager;

        public readonly CheatManager CheatManager;

        public readonly IResourceLoader ResourceLoader;

        public readonly ProfileManager ProfileManager;

        public readonly SoundManager SoundManager;

        public readonly FocusManager FocusManager;

        public readonly PurchaseManager PurchaseManager;

        public StateMachineData()
        {
            // Created first because the Unity resource loader takes it.
            LogMessager = new LogMessager();
            StreamingAssetsLoader = new SystemResourceLoader(Application.streamingAssetsPath + "/");
            Random = new System.Random();
            ResourceReferenceManager = new ResourceReferenceManager();
            // Configuration is always read from streaming assets, whichever loader it then
            // selects.
            ApplicationConfig = new ApplicationConfig(StreamingAssetsLoader.ReadAllText("config.txt"));
            if (ApplicationConfig.UseUnityResource)
            {
                ResourceLoader = new UnityResourceLoader(String.Empty, LogMessager);
            }
            else
            {
                ResourceLoader = StreamingAssetsLoader;
            }

            PaletteData = new PaletteData(StreamingAssetsLoader, ApplicationConfig.PaletteFile);
            // The database loads through the selected loader, while palette, localization and
            // level data always come from streaming assets.
            DataBase = new DataBase(ApplicationConfig.DataBasePath, ResourceLoader, true);

            // Localization is optional and is skipped when no file is configured or the file is
            // absent.
            if (ApplicationConfig.LocalizationFile != null && StreamingAssetsLoader.Exists(ApplicationConfig.LocalizationFile))
            {
                UnityEngine.Debug.Log("Load localization");
                DataBase.LoadLocalizationFromXml(StreamingAssetsLoader, ApplicationConfig.LocalizationFile);
            }
            DataBase.Language = ApplicationConfig.Language;

            LevelDataBase = new LevelDataBase(StreamingAssetsLoader, ApplicationConfig.LevelDataBasePath);
            // Created before the cursor, sound and profile managers that receive it.
            // SoundManager's constructor loads every clip and sets up its scene object at this
            // point.
            SettingsManager = new SettingsManager();
            CursorManager = new CursorManager(SettingsManager);
            CheatManager = new CheatManager();
            SoundManager = new SoundManager(SettingsManager);
            ProfileManager = new ProfileManager(LogMessager, SettingsManager, DataBase, Random);
            FocusManager = new FocusManager();
            PurchaseManager = new PurchaseManager();

            DataBaseHelper.LogBalance(DataBase);
        }

        /// <summary>
        /// Delegates to DataBase.
        /// </summary>
        public string GetLocalizedText(LocalizedTextType type)
        {
            return DataBase.GetLocalizedText(type);
        }
    }
}
