/*
 * Holds one player's progress in memory and turns it into text and back. Write puts every field
 * but the name into six lines of space-separated tokens, each line led by a keyword, with each
 * collection preceded by its count. Read consumes the same tokens in the same order and uses each
 * count to know how many values follow. The two methods must change together: adding, reordering
 * or renaming a field in one without the other breaks reading saved profiles.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DataBaseLib;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// One player's progress: difficulty, money, bonus levels, bought items, the best stars of each
    /// sublevel, gained achievements, the level set the level menu shows, what it has shown and the
    /// mistakes made.
    /// </summary>
    public class Profile
    {
        public readonly string PlayerName;
        public GameplayMode GameplayMode = GameplayMode.Undef;
        public int Money;
        public Index1<LevelSet> CurrentLevelSet = new Index1<LevelSet>(1);
        public int MistakeCount;
        public readonly Dictionary<BonusType, BonusLevelType> BonusLevel = new Dictionary<BonusType, BonusLevelType>();
        public readonly List<int> ItemList = new List<int>();
        public readonly Dictionary<LevelNumber, int> StarCount = new Dictionary<LevelNumber, int>();
        public readonly List<Index1<AchievementSet>> AchievementList = new List<Index1<AchievementSet>>();
        /// <summary>
        /// What the level menu has already shown, as keys it makes.
        /// </summary>
        public readonly HashSet<string> ShownList = new HashSet<string>();

        public Profile(string playerName)
        {
            PlayerName = playerName;
            // Every bonus type gets a key here, because Write and Read index BonusLevel by this
            // same list and would fail on a missing key.
            foreach (var bonusType in SetInfoHelper.BonusType)
            {
                BonusLevel[bonusType] = BonusLevelType.Level1;
            }
        }

        /// <summary>
        /// 0 for a sublevel never completed.
        /// </summary>
        public int GetStarCount(LevelNumber levelNumber)
        {
            int starCount;
            return StarCount.TryGetValue(levelNumber, out starCount) ? starCount : 0;
        }

        /// <summary>
        /// Everything but the name, as tokens; Read gives the profile back.
        /// </summary>
        public string Write()
        {
            var writer = new StringWriter();
            // For example "mode 1 money 250 levelSet 3 mistakes 4". The level set is written
            // through its text, and Read parses that token with int.Parse, so it reads back only
            // while that text is a bare number.
            writer.WriteLine("mode {0} money {1} levelSet {2} mistakes {3}", (int)GameplayMode, Money, CurrentLevelSet, MistakeCount);
            // This line has no count: one value per bonus type in SetInfoHelper.BonusType order,
            // which Read walks in the same order.
            writer.WriteLine("bonus {0}", string.Join(" ", SetInfoHelper.BonusType.Select(bonusType => (int)BonusLevel[bonusType])));
            writer.WriteLine("items {0} {1}", ItemList.Count, string.Join(" ", ItemList));
            // Each entry is three tokens (level, sublevel, stars), so two entries (1,1)=3 and
            // (1,2)=2 give "stars 2 1 1 3 1 2 2".
            writer.WriteLine("stars {0} {1}", StarCount.Count, string.Join(" ", StarCount.Select(pair => string.Format("{0} {1} {2}", pair.Key.Level, pair.Key.Sublevel, pair.Value))));
            writer.WriteLine("achievements {0} {1}", AchievementList.Count, string.Join(" ", AchievementList));
            // Each key is written as one token, so Read restores the keys only if they hold no
            // spaces.
            writer.WriteLine("shown {0} {1}", ShownList.Count, string.Join(" ", ShownList));
            return writer.ToString();
        }

        public static Profile Read(string playerName, string text)
        {
            var parser = new StringParser(text);
            var profile = new Profile(playerName);
            parser.ReadString("mode");
            profile.GameplayMode = (GameplayMode)ReadInt(parser);
            parser.ReadString("money");
            profile.Money = ReadInt(parser);
            parser.ReadString("levelSet");
            profile.CurrentLevelSet = new Index1<LevelSet>(ReadInt(parser));
            parser.ReadString("mistakes");
            profile.MistakeCount = ReadInt(parser);
            parser.ReadString("bonus");
            foreach (var bonusType in SetInfoHelper.BonusType)
            {
                profile.BonusLevel[bonusType] = (BonusLevelType)ReadInt(parser);
            }
            parser.ReadString("items");
            // The count token decides how many values follow; with a count of 0 nothing more is
            // read for the line.
            foreach (var i in Helper.Traverse(ReadInt(parser)))
            {
                profile.ItemList.Add(ReadInt(parser));
            }
            parser.ReadString("stars");
            foreach (var i in Helper.Traverse(ReadInt(parser)))
            {
                // C# evaluates arguments left to right, so level is read before sublevel, matching
                // Write's order.
                var levelNumber = new LevelNumber(new Index1<LevelSet>(ReadInt(parser)), new Index1<SublevelSet>(ReadInt(parser)));
                // Assigned by key, so a repeated level number keeps the last value read.
                profile.StarCount[levelNumber] = ReadInt(parser);
            }
            parser.ReadString("achievements");
            foreach (var i in Helper.Traverse(ReadInt(parser)))
            {
                profile.AchievementList.Add(new Index1<AchievementSet>(ReadInt(parser)));
            }
            parser.ReadString("shown");
            foreach (var i in Helper.Traverse(ReadInt(parser)))
            {
                profile.ShownList.Add(parser.ReadString());
            }
            return profile;
        }

        private static int ReadInt(StringParser parser)
        {
            // int.Parse throws a FormatException when a token isn't a number, so a damaged save
            // fails here.
            return int.Parse(parser.ReadString());
        }
    }
}
