/*
 * Loads the game's data tables from JSON text files through an IResourceLoader and answers lookups
 * on them. The constructor always loads the localized texts and loads the other tables through
 * LoadOther only if asked; until LoadOther has run, the other dictionaries are null. Every loaded
 * row gets a back-reference to this object, which lets rows resolve their localized ids and read
 * the shared Language setting. LocalizationHelper can replace the text table with one read from
 * XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MiniJSON;

namespace DataBaseLib
{
    public class DataBase : ILocalizer
    {
        readonly string Path;
        readonly IResourceLoader ResourceLoader;

        public Dictionary<int, LocalizedTextTable> LocalizedTextTable;
        public Dictionary<int, LevelTable> LevelTable;
        public Dictionary<int, GlobalConstantTable> GlobalConstantTable;
        public Dictionary<int, PuzzleTable> PuzzleTable;
        public Dictionary<int, QuestionTable> QuestionTable;
        public Dictionary<int, ItemTable> ItemTable;
        public Dictionary<int, AchievementTable> AchievementTable;
        public Dictionary<int, BonusTable> BonusTable;
        public Dictionary<int, SublevelTable> SublevelTable;
        /// <summary>
        /// LocalizedTextTable.GetText reads this on every call, so changing it switches the
        /// language of every text fetched afterwards.
        /// </summary>
        public Language Language = Language.EnBigfish;

        public DataBase(string path, IResourceLoader resourceLoader, bool loadAllTables)
        {
            Path = path;
            this.ResourceLoader = resourceLoader;

            LocalizedTextTable = Load<LocalizedTextTable>();

            if (loadAllTables)
            {
                LoadOther(path, resourceLoader);
            }
        }

        public void LoadOther(string path, IResourceLoader resourceLoader)
        {
            LevelTable = Load<LevelTable>();
            GlobalConstantTable = Load<GlobalConstantTable>();
            PuzzleTable = Load<PuzzleTable>();
            QuestionTable = Load<QuestionTable>();
            ItemTable = Load<ItemTable>();
            AchievementTable = Load<AchievementTable>();
            BonusTable = Load<BonusTable>();
            SublevelTable = Load<SublevelTable>();
        }

        /// <summary>
        /// Builds the file name from Path and the row type's name, so Path "Data/" with LevelTable
        /// gives "Data/LevelTable.txt". It then parses the JSON and converts it into a dictionary
        /// of rows.
        /// </summary>
        Dictionary<int, T> Load<T>()
            where T : DataBaseTable, new()
        {
            string jsonFile = ResourceLoader.ReadAllText(Path + typeof(T).Name + ".txt");
            var dict = MiniJsonHelper.ConvertDictionary<T>(MiniJsonHelper.ConvertType<T>)(Json.Deserialize(jsonFile));

            // Rows need this back-reference before any of their Get methods can resolve text or
            // linked tables.
            foreach (var value in dict)
            {
                value.Value.DataBase = this;
            }

            return dict;
        }

        /// <summary>
        /// Scans all texts for the first one with the given type. When none matches, it returns a
        /// placeholder such as "(Text 7)" for type 7 instead of throwing.
        /// </summary>
        public string GetLocalizedText(LocalizedTextType type)
        {
            var value = LocalizedTextTable.Values.FirstOrDefault(l => l.LocalizedTextType == type);

            if (value == null)
                return string.Format("(Text {0})", (int)type);

            return value.GetText();
        }

        /// <summary>
        /// A linear scan for the first row of the given type; unlike the text lookup, a missing
        /// constant throws. GetLevel and GetBonus follow the same pattern.
        /// </summary>
        public GlobalConstantTable GetGlobalConstant(GlobalConstantType type)
        {
            var value = GlobalConstantTable.Values.FirstOrDefault(l => l.Type == type);

            if (value == null)
                throw new Exception(string.Format("Can not find global constant with type '{0}'", type));

            return value;
        }

        public LevelTable GetLevel(int levelIndex)
        {
            var value = LevelTable.Values.FirstOrDefault(l => l.Index == levelIndex);

            if (value == null)
                throw new Exception(string.Format("Can not find level with index '{0}'", levelIndex));

            return value;
        }

        public BonusTable GetBonus(BonusType bonusType)
        {
            var value = BonusTable.Values.FirstOrDefault(l => l.Type == bonusType);

            if (value == null)
                throw new Exception(string.Format("Can not find bonus with type '{0}'", bonusType));

            return value;
        }

        /// <summary>
        /// The records built from XML already point at this DataBase; their Status values are
        /// dropped here.
        /// </summary>
        public void LoadLocalizationFromXml(IResourceLoader resourceLoader, string filePath)
        {
            LocalizedTextTable =
                LocalizationHelper.LoadFromXml(resourceLoader, filePath, this)
                                  .ToDictionary(r => r.Key,
                                      r => r.Value.LocalizedTextTable);
        }

        /// <summary>
        /// Looks up by dictionary key; an unknown id throws rather than returning a placeholder.
        /// </summary>
        public string GetLocalizedText(int localizedTextTableId)
        {
            if (!LocalizedTextTable.ContainsKey(localizedTextTableId))
                throw new Exception(string.Format("There is no text with localizedTextTableId = {0}", localizedTextTableId));

            return LocalizedTextTable[localizedTextTableId].GetText();
        }
    }
}
