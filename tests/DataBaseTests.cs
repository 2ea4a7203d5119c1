/*
 * Loads the shipped tables from the StreamingAssets folder beside the test binaries and checks
 * levels, bonuses, items, achievements, a global constant and localized texts. StreamingAssets and
 * LoadShipped are static so that other test classes can use the same folder and data.
 */
using System;
using System.IO;
using System.Linq;
using DataBaseLib;
using Xunit;

namespace Tests
{
    public class DataBaseTests
    {
        /// <summary>
        /// The trailing slash lets callers append a file name directly, as in StreamingAssets +
        /// "config.txt".
        /// </summary>
        public static readonly string StreamingAssets = Path.Combine(AppContext.BaseDirectory, "StreamingAssets") + "/";

        public static DataBase LoadShipped()
        {
            return new DataBase("Data/", new SystemResourceLoader(StreamingAssets), true);
        }

        [Fact]
        public void LoadsTheShippedTables()
        {
            var dataBase = LoadShipped();

            var level = dataBase.GetLevel(2);
            Assert.Equal("Summer", level.GetCaption());
            Assert.Equal("A day at the sea", level.GetDescription());
            Assert.Equal(PuzzleType.MemoryPuzzle, level.GetPuzzleTable().PuzzleType);
            Assert.Equal(new[] { 4, 5, 6 }, level.GetQuestionTableList().Select(q => q.Id));
            // An unknown level id throws rather than giving null.
            Assert.Throws<Exception>(() => dataBase.GetLevel(99));

            Assert.Equal(BonusType.OpenRow, dataBase.GetBonus(BonusType.OpenRow).Type);
            Assert.Equal("Extra life", dataBase.ItemTable[2].GetCaption());
            Assert.Equal("First steps", dataBase.AchievementTable[1].GetCaption());
            // LevelNumber holds strings, here the single entry "1".
            Assert.Equal(new[] { "1" }, dataBase.AchievementTable[1].LevelNumber);

            var folder = LocalizationTests.NewFolder();
            // A table with one constant whose Value is the string "1.5". With an empty database
            // path the file is read straight from the folder, and GetFloat turns the value into
            // 1.5f.
            File.WriteAllText(folder + "GlobalConstantTable.txt", "{\"1\": {\"Id\": 1, \"Name\": \"Speed\", \"Type\": 0, \"Value\": \"1.5\"}}");
            Assert.Equal(1.5f, new DataBase("", new SystemResourceLoader(folder), true).GetGlobalConstant(default).GetFloat());
        }

        [Fact]
        public void LocalizedTextsFollowTheLanguage()
        {
            var dataBase = LoadShipped();

            Assert.Equal("OK", dataBase.GetLocalizedText(LocalizedTextType.Ok));
            // An enum id with no text gives the placeholder "(Text 99)" instead of throwing. The
            // next line relies on that form to check that every defined LocalizedTextType has a
            // real text.
            Assert.Equal("(Text 99)", dataBase.GetLocalizedText((LocalizedTextType)99));
            Assert.All(Enum.GetValues<LocalizedTextType>(), type => Assert.DoesNotContain("(Text", dataBase.GetLocalizedText(type)));
            // The int overload reads other text ids, such as 101 for a level name, and it throws
            // for an unknown id, unlike the enum overload.
            Assert.Equal("Spring", dataBase.GetLocalizedText(101));
            Assert.Throws<Exception>(() => dataBase.GetLocalizedText(999));

            // Setting Language on a loaded DataBase changes the lookups that follow at once.
            // Russian has a text for Ok but gives "(empty)" for Close, and switching to EnMobile
            // gives "Close" again.
            dataBase.Language = Language.Ru;
            Assert.Equal("ОК", dataBase.GetLocalizedText(LocalizedTextType.Ok));
            Assert.Equal("(empty)", dataBase.GetLocalizedText(LocalizedTextType.Close));
            dataBase.Language = Language.EnMobile;
            Assert.Equal("Close", dataBase.GetLocalizedText(LocalizedTextType.Close));
        }
    }
}
