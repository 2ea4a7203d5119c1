/*
 * Tests for loading, saving and merging localized texts held in XML. Each test first copies the
 * shipped data tables into a fresh temporary folder with NewFolder, then writes its own XML files
 * there, so that nothing it writes reaches the shared data. The tests read files back through a
 * SystemResourceLoader rooted at that folder. They check that an XML file beside the tables
 * replaces the texts in a loaded DataBase, that statuses survive a save and a reload, that only
 * changed records are exported, and that an imported file is merged per language.
 */
using System;
using System.IO;
using System.Linq;
using DataBaseLib;
using Xunit;

namespace Tests
{
    public class LocalizationTests
    {
        internal static string NewFolder()
        {
            // The folder path ends in "/", so callers build file paths by appending a bare file
            // name to it.
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(folder);
            foreach (var file in Directory.GetFiles(DataBaseTests.StreamingAssets + "Data"))
                File.Copy(file, folder + Path.GetFileName(file));
            return folder;
        }

        /// <summary>
        /// Row 1 has no status attribute, row 7 has a lowercase "changed" and row 8 has "New", so a
        /// single file covers the unchanged, changed and new cases.
        /// </summary>
        const string Xml =
            "<localization>" +
            "<text id=\"1\" name=\"Ok\" type=\"73\"><en_bigfish text=\"Fine\" /><ru_bigfish text=\"Хорошо\" /></text>" +
            "<text id=\"7\" name=\"Close\" type=\"6\" status=\"changed\"><en_bigfish text=\"Shut\" /></text>" +
            "<text id=\"8\" name=\"Store\" type=\"82\" status=\"New\"><en_ios text=\"Shop\" /></text>" +
            "</localization>";

        [Fact]
        public void XmlBesideTheTablesReplacesTheJsonTexts()
        {
            var folder = NewFolder();
            File.WriteAllText(folder + "localization.xml", Xml);

            var dataBase = LocalizationHelper.LoadDataBase("", new SystemResourceLoader(folder));

            // Only the XML's ids remain in the table, which shows that the XML replaces the texts
            // rather than adding to them.
            Assert.Equal(new[] { 1, 7, 8 }, dataBase.LocalizedTextTable.Keys.OrderBy(k => k));
            Assert.Equal("Fine", dataBase.GetLocalizedText(LocalizedTextType.Ok));
            // Back has no row in the loaded table, so the test expects GetLocalizedText to return
            // this fallback string.
            Assert.Equal("(Text 1)", dataBase.GetLocalizedText(LocalizedTextType.Back));
            // Level data is still loaded from the copied tables next to the XML.
            Assert.Equal(2, dataBase.GetLevel(2).Index);
        }

        [Fact]
        public void SavesExportsAndImportsChangesets()
        {
            var folder = NewFolder();
            var loader = new SystemResourceLoader(folder);
            var dataBase = new DataBase("", loader, true);
            File.WriteAllText(folder + "localization.xml", Xml);
            var dict = LocalizationHelper.LoadFromXml(loader, "localization.xml", dataBase);

            dict.SaveToXml(folder + "saved.xml");
            var saved = LocalizationHelper.LoadFromXml(loader, "saved.xml", dataBase);
            // Saving and reloading must keep every language of a record, including non-Latin text.
            Assert.Equal("Хорошо", saved[1].LocalizedTextTable.Text[Language.RuBigfish]);
            Assert.Equal(LocalizedTextType.Close, saved[7].LocalizedTextTable.LocalizedTextType);
            Assert.Equal("Close", saved[7].LocalizedTextTable.Name);
            Assert.Equal(LocalizationHelper.Status.Changed, saved[7].Status);
            Assert.Equal(LocalizationHelper.Status.NoChange, saved[1].Status);

            // Only records whose status is not NoChange are exported, so ids 7 and 8 are written
            // and id 1 is left out.
            dict.ExportChangeset(folder + "changes.xml");
            Assert.Equal(new[] { 7, 8 }, LocalizationHelper.LoadFromXml(loader, "changes.xml", dataBase).Keys);

            File.WriteAllText(folder + "translated.xml",
                "<localization><text id=\"1\" type=\"73\"><en_bigfish text=\"Good\" /></text>" +
                "<text id=\"9\" type=\"10\"><jp_ios text=\"難易度\" /></text></localization>");
            // The imported file replaces only the languages it names. Row 1 gets a new en_bigfish
            // text and keeps its ru_bigfish text, and the unknown id 9 is added as a new record.
            dict.ImportChangeset(folder + "translated.xml", dataBase);
            Assert.Equal("Good", dict[1].LocalizedTextTable.Text[Language.EnBigfish]);
            Assert.Equal("Хорошо", dict[1].LocalizedTextTable.Text[Language.RuBigfish]);
            // The jp_ios element in the file is read into the JpMobile language.
            Assert.Equal("難易度", dict[9].LocalizedTextTable.Text[Language.JpMobile]);
            Assert.All(new[] { 1, 9 }, id => Assert.Equal(LocalizationHelper.Status.Imported, dict[id].Status));
            dict.ExportChangeset(folder + "changes.xml");
            // After the import, ids 1 and 9 carry the Imported status, so they are exported along
            // with 7 and 8.
            Assert.Equal(new[] { 1, 7, 8, 9 }, LocalizationHelper.LoadFromXml(loader, "changes.xml", dataBase).Keys.OrderBy(k => k));
        }

        [Fact]
        public void MalformedRecordNamesItsId()
        {
            var folder = NewFolder();
            var loader = new SystemResourceLoader(folder);
            File.WriteAllText(folder + "bad.xml", "<localization><text id=\"42\" type=\"1\"><xx_lang text=\"?\" /></text></localization>");

            // The xx_lang element names no known language, so loading fails. The DataBase passed
            // is null.
            var exception = Assert.Throws<Exception>(() => LocalizationHelper.LoadFromXml(loader, "bad.xml", null));
            // The message starts with the record's id, which tells the reader which record in the
            // file is malformed.
            Assert.StartsWith("Id = 42.", exception.Message);
        }
    }
}
