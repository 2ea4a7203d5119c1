/*
 * Reads and writes the localization XML and merges changesets into it. A file holds a localization
 * element whose text children each carry an id, name, type and optional status; each text element
 * has one child per language, whose element name encodes the Language and whose text attribute
 * holds the string. LoadFromXml turns a file into XmlRecords keyed by id, and ImportChangeset
 * merges another file into such a dictionary, marking touched records Imported. SaveToXml writes
 * all records and ExportChangeset writes only those whose status is not NoChange.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;


namespace DataBaseLib
{
    public static class LocalizationHelper
    {
        /// <summary>
        /// Pairs a text row with its edit status; the status exists only in the XML and is not kept
        /// by DataBase.
        /// </summary>
        public class XmlRecord
        {
            public Status Status;
            public LocalizedTextTable LocalizedTextTable;
        }

        /// <summary>
        /// NoChange is the default and is never written out, and a missing status attribute reads
        /// back as NoChange.
        /// </summary>
        public enum Status
        {
            NoChange,
            New,
            Changed,
            Imported
        }

        const string LocalizationTag = "localization";

        const string IdAttribute = "id";
        const string NameAttribute = "name";
        const string TypeAttribute = "type";
        const string StatusAttribute = "status";
        const string TextAttribute = "text";
        const string TextTag = "text";

        const string RuBigfishLanguage = "ru_bigfish";
        const string EnBigfishLanguage = "en_bigfish";
        const string RuIosLanguage = "ru_ios";
        const string EnIosLanguage = "en_ios";
        const string JpBigfishLanguage = "jp_bigfish";
        const string JpIosLanguage = "jp_ios";

        /// <summary>
        /// Builds a DataBase with all tables and, when the loader has localization.xml, replaces
        /// the JSON-loaded texts with the XML ones. The file name is passed to the loader as it is,
        /// without being joined to path.
        /// </summary>
        public static DataBase LoadDataBase(string path, IResourceLoader resourceLoader)
        {
            var dataBase = new DataBase(path, resourceLoader, true);

            if (resourceLoader.Exists("localization.xml"))
            {
                var localizationDict = LoadFromXml(resourceLoader, "localization.xml", dataBase);

                dataBase.LocalizedTextTable =
                    localizationDict.ToDictionary(
                        r => r.Key,
                        r => r.Value.LocalizedTextTable);
            }

            return dataBase;
        }

        public static Dictionary<int, XmlRecord> LoadFromXml(IResourceLoader resourceLoader, string filePath, DataBase dataBase)
        {
            var dict = new Dictionary<int, XmlRecord>();

            var doc = new XmlDocument();
            // A null resolver keeps the parser from fetching external entities or DTDs that the
            // document references.
            doc.XmlResolver = null;
            doc.LoadXml(resourceLoader.ReadAllText(filePath));

            // Matches localization elements at any depth. Every child of such an element must
            // itself be an element, because the foreach casts each child node to XmlElement.
            var rootNodeList = doc.GetElementsByTagName(LocalizationTag);

            foreach (var rootNode in rootNodeList)
            {
                foreach (XmlElement textNode in (XmlElement)rootNode)
                {
                    var record = LoadXmlRecord(textNode, dataBase);
                    // Add throws on a repeated id, so ids must be unique across the whole file.
                    dict.Add(record.LocalizedTextTable.Id, record);
                }
            }

            return dict;
        }

        /// <summary>
        /// Writes straight to filePath through XmlWriter, not through an IResourceLoader, replacing
        /// any existing file; records appear in dictionary enumeration order.
        /// </summary>
        public static void SaveToXml(this Dictionary<int, XmlRecord> localizationDict, string filePath)
        {
            var doc = new XmlDocument();
            var rootNode = doc.CreateElement(LocalizationTag);
            doc.AppendChild(rootNode);

            foreach (var record in localizationDict.Values)
            {
                CreateElem(doc, rootNode, record);
            }

            var settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter writer = XmlWriter.Create(filePath, settings))
                doc.Save(writer);
        }

        /// <summary>
        /// Produces, for example, a text element with id "12", a name, type "3" and status
        /// "Changed", holding an en_bigfish child whose text attribute is the string. The type is
        /// written as its number so that LoadXmlRecord can parse it back with int.Parse.
        /// </summary>
        private static void CreateElem(XmlDocument doc, XmlNode rootNode, XmlRecord record)
        {
            var table = record.LocalizedTextTable;

            var textElem = doc.CreateElement(TextTag);
            rootNode.AppendChild(textElem);

            textElem.SetAttribute(IdAttribute, table.Id.ToString());
            textElem.SetAttribute(NameAttribute, table.Name);
            textElem.SetAttribute(TypeAttribute, ((int)table.LocalizedTextType).ToString());
            if (record.Status != Status.NoChange)
                textElem.SetAttribute(StatusAttribute, record.Status.ToString());

            foreach (var pair in table.Text)
            {
                var languageElem = doc.CreateElement(ToString(pair.Key));
                languageElem.SetAttribute(TextAttribute, pair.Value);
                textElem.AppendChild(languageElem);
            }
        }

        /// <summary>
        /// Writes the same layout as SaveToXml but skips NoChange records, so the file holds only
        /// new, changed or imported texts.
        /// </summary>
        public static void ExportChangeset(this Dictionary<int, XmlRecord> localizationDict, string filePath)
        {
            var doc = new XmlDocument();
            var rootNode = doc.CreateElement(LocalizationTag);
            doc.AppendChild(rootNode);

            foreach (var record in localizationDict.Values)
            {
                if (record.Status != Status.NoChange)
                {
                    CreateElem(doc, rootNode, record);
                }
            }

            var settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter writer = XmlWriter.Create(filePath, settings))
                doc.Save(writer);
        }

        private static XmlRecord LoadXmlRecord(XmlElement textNode, DataBase dataBase)
        {
            // The id is parsed outside the try, so a bad id throws without being wrapped, while
            // every later failure is rethrown with the id in its message.
            var id = int.Parse(textNode.GetAttribute(IdAttribute));

            try
            {
                var type = (LocalizedTextType)(int.Parse(textNode.GetAttribute(TypeAttribute)));

                var status = Status.NoChange;
                var statusString = textNode.GetAttribute(StatusAttribute);

                if (!string.IsNullOrEmpty(statusString))
                    status = (Status)Enum.Parse(typeof(Status), statusString, true);

                var record = new XmlRecord
                {
                    Status = status,
                    LocalizedTextTable = new LocalizedTextTable
                    {
                        DataBase = dataBase,
                        Id = id,
                        Name = textNode.GetAttribute(NameAttribute),
                        LocalizedTextType = type,
                        Text = new Dictionary<Language, string>()
                    }
                };

                foreach (XmlElement languageNode in textNode)
                {
                    var language = languageNode.Name;
                    var textString = languageNode.GetAttribute(TextAttribute);

                    // An unknown language element name makes FromString throw, and a language
                    // repeated within one text element makes Add throw.
                    record.LocalizedTextTable.Text.Add(FromString(language), textString);
                }

                return record;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Id = {0}. Exception = {1}", id, ex));
            }
        }

        /// <summary>
        /// Reads filePath directly from disk. Each imported record is marked Imported; a record
        /// whose id already exists is merged, and any other record is added whole.
        /// </summary>
        public static void ImportChangeset(this Dictionary<int, XmlRecord> localizationDict, string filePath, DataBase dataBase)
        {
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(filePath);

            var rootNodeList = doc.GetElementsByTagName(LocalizationTag);

            foreach (var rootNode in rootNodeList)
            {
                foreach (XmlElement textNode in (XmlElement)rootNode)
                {
                    var record = LoadXmlRecord(textNode, dataBase);

                    record.Status = Status.Imported;

                    if (localizationDict.ContainsKey(record.LocalizedTextTable.Id))
                        Merge(localizationDict[record.LocalizedTextTable.Id], record);
                    else
                        localizationDict[record.LocalizedTextTable.Id] = record;
                }
            }
        }

        static void Merge(XmlRecord oldRecord, XmlRecord newRecord)
        {
            // The old record keeps its name, its type and any languages the import lacks; only the
            // status and the imported languages are overwritten. For example, an old record with
            // en_bigfish and ru_bigfish texts, merged with an imported ru_bigfish text, keeps its
            // en_bigfish text and takes the new ru_bigfish one.
            oldRecord.Status = newRecord.Status;

            foreach (var pair in newRecord.LocalizedTextTable.Text)
            {
                oldRecord.LocalizedTextTable.Text[pair.Key] = pair.Value;
            }
        }

        /// <summary>
        /// Maps each Language member to its XML element name, and any other value throws
        /// InvalidOperationException; FromString is its exact inverse.
        /// </summary>
        static string ToString(Language language)
        {
            switch (language)
            {
                case Language.RuBigfish:
                    return RuBigfishLanguage;
                case Language.EnBigfish:
                    return EnBigfishLanguage;
                case Language.RuIos:
                    return RuIosLanguage;
                case Language.EnIos:
                    return EnIosLanguage;
                case Language.JpBigfish:
                    return JpBigfishLanguage;
                case Language.JpIos:
                    return JpIosLanguage;
                default:
                    throw new InvalidOperationException();
            }
        }

        static Language FromString(string language)
        {
            switch (language)
            {
                case RuBigfishLanguage:
                    return Language.RuBigfish;
                case EnBigfishLanguage:
                    return Language.EnBigfish;
                case RuIosLanguage:
                    return Language.RuIos;
                case EnIosLanguage:
                    return Language.EnIos;
                case JpBigfishLanguage:
                    return Language.JpBigfish;
                case JpIosLanguage:
                    return Language.JpIos;
                default:
                    throw new InvalidOperationException();
            }
        }
    }
}
