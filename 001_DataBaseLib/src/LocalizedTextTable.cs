/*
 * Holds one localizable string in several languages, keyed by Language, together with a
 * LocalizedTextType that lets DataBase find it by type.
 */
using System.Collections.Generic;

namespace DataBaseLib
{
    public class LocalizedTextTable : DataBaseTable
    {
        public LocalizedTextType LocalizedTextType;
        public Dictionary<Language, string> Text;

        public override void DeserializeVirt(Dictionary<string, object> dict)
        {
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref LocalizedTextType, "LocalizedTextType", MiniJSON.MiniJsonHelper.ConvertEnum<LocalizedTextType>(i => (LocalizedTextType)i));
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref Text, "Text", MiniJSON.MiniJsonHelper.ConvertDictionary(MiniJSON.MiniJsonHelper.ConvertEnum<Language>(i => (Language)i), MiniJSON.MiniJsonHelper.ConvertString));
        }

        /// <summary>
        /// Picks the text for the owning DataBase's current Language, so DataBase must be set; a
        /// language without an entry gives "(empty)".
        /// </summary>
        public string GetText()
        {
            if (Text.ContainsKey(DataBase.Language))
                return Text[DataBase.Language];

            return "(empty)";
        }
    }
}
