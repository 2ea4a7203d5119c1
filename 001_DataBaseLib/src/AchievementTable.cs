/*
 * Holds one achievement row read from the JSON data. DeserializeVirt fills its fields after the
 * base class has read Id and Name, and the three Get methods turn stored text ids into strings in
 * the current language through the owning DataBase.
 */
using System.Collections.Generic;

namespace DataBaseLib
{
    public class AchievementTable : DataBaseTable
    {
        public int CaptionLocalized;
        public int ConditionLocalized;
        public int ResultLocalized;
        public string GameObjectName;
        public int Index;
        public List<string> LevelNumber;

        public override void DeserializeVirt(Dictionary<string, object> dict)
        {
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref CaptionLocalized, "CaptionLocalized", MiniJSON.MiniJsonHelper.ConvertInt);
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref ConditionLocalized, "ConditionLocalized", MiniJSON.MiniJsonHelper.ConvertInt);
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref ResultLocalized, "ResultLocalized", MiniJSON.MiniJsonHelper.ConvertInt);
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref GameObjectName, "GameObjectName", MiniJSON.MiniJsonHelper.ConvertString);
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref Index, "Index", MiniJSON.MiniJsonHelper.ConvertInt);
            // LevelNumber is read as a list, and each item in it is converted as a string.
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref LevelNumber, "LevelNumber", MiniJSON.MiniJsonHelper.ConvertList(MiniJSON.MiniJsonHelper.ConvertString));
        }

        /// <summary>
        /// Resolves through DataBase.GetLocalizedText(int), which throws when the id has no entry,
        /// so a bad CaptionLocalized shows up here rather than at load time; GetCondition and
        /// GetResult behave the same way.
        /// </summary>
        public string GetCaption()
        {
            return DataBase.GetLocalizedText(CaptionLocalized);
        }

        public string GetCondition()
        {
            return DataBase.GetLocalizedText(ConditionLocalized);
        }

        public string GetResult()
        {
            return DataBase.GetLocalizedText(ResultLocalized);
        }
    }
}
