using System.Collections.Generic;
using System.IO;
using System.Linq;
using DataBaseLib;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// All levels, kept in order of level number in one text file at Path: the level count, then
    /// for each level its number, its name and its data (see LevelData.Write). Nothing is written
    /// until Save.
    /// </summary>
    public class LevelDataBase
    {
        private const string LevelCountToken = "levelCount";
        private const string LevelToken = "level";
        private const string NameToken = "name";
        private const int NewLevelRowCount = 15;
        private const int NewLevelColumnCount = 20;

        private readonly IResourceLoader ResourceLoader;
        private readonly string Path;
        private readonly List<LevelPair> LevelPairList = new List<LevelPair>();

        public LevelDataBase(IResourceLoader resourceLoader, string path)
        {
            ResourceLoader = resourceLoader;
            Path = path;
            Load();
        }

        /// <summary>
        /// The level numbers in order, as a copy, so levels may be moved or removed while it is
        /// walked.
        /// </summary>
        public List<LevelNumber> LevelList
        {
            get
            {
                return LevelPairList.Select(p => p.LevelNumber).ToList();
            }
        }

        public LevelPair Get(LevelNumber levelNumber)
        {
            return LevelPairList[FindIndex(levelNumber)];
        }

        /// <summary>
        /// Adds an empty level at the number and gives it back; if the number is taken, gives back
        /// the level already there.
        /// </summary>
        public LevelPair Create(LevelNumber levelNumber)
        {
            var index = FindIndex(levelNumber);
            if (index >= 0)
            {
                return LevelPairList[index];
            }

            var levelPair = new LevelPair(levelNumber,
                string.Format("level {0}-{1}", levelNumber.Level.Value.Digit2(), levelNumber.Sublevel.Value.Digit2()),
                new LevelData(NewLevelRowCount, NewLevelColumnCount));
            var insertIndex = LevelPairList.FindIndex(p => CompareHelper.Greater(p.LevelNumber, levelNumber));
            LevelPairList.Insert(insertIndex < 0 ? LevelPairList.Count : insertIndex, levelPair);
            return levelPair;
        }

        public void Remove(LevelNumber levelNumber)
        {
            LevelPairList.RemoveAt(FindIndex(levelNumber));
        }

        public void Rename(LevelNumber levelNumber, string levelName)
        {
            Get(levelNumber).LevelName = levelName;
        }

        /// <summary>
        /// Swaps the level with the one delta places away in the list; nothing past either end.
        /// </summary>
        public void Move(LevelNumber levelNumber, int delta)
        {
            var otherIndex = FindIndex(levelNumber) + delta;
            if (otherIndex >= 0 && otherIndex < LevelPairList.Count)
            {
                Swap(levelNumber, LevelPairList[otherIndex].LevelNumber);
            }
        }

        /// <summary>
        /// The two numbers exchange their levels (name and data); nothing if either is missing.
        /// </summary>
        public void Swap(LevelNumber levelNumber1, LevelNumber levelNumber2)
        {
            var index1 = FindIndex(levelNumber1);
            var index2 = FindIndex(levelNumber2);
            if (index1 < 0 || index2 < 0)
            {
                return;
            }

            var levelPair1 = LevelPairList[index1];
            var levelPair2 = LevelPairList[index2];
            LevelPairList[index1] = new LevelPair(levelNumber1, levelPair2.LevelName, levelPair2.LevelData);
            LevelPairList[index2] = new LevelPair(levelNumber2, levelPair1.LevelName, levelPair1.LevelData);
        }

        public void Save()
        {
            var writer = new StringWriter();
            writer.WriteLine("{0} {1}", LevelCountToken, LevelPairList.Count);
            foreach (var levelPair in LevelPairList)
            {
                writer.WriteLine();
                writer.WriteLine("{0} {1} {2}", LevelToken, levelPair.LevelNumber.Level, levelPair.LevelNumber.Sublevel);
                writer.WriteLine("{0} {1}", NameToken, levelPair.LevelName.Length == 0 ? "_" : string.Join("_", levelPair.LevelName.Split()));
                levelPair.LevelData.Write(writer);
            }
            writer.Close();
            ResourceLoader.WriteAllText(Path, writer.ToString());

            foreach (var levelPair in LevelPairList)
            {
                levelPair.LevelData.MarkSaved();
            }
        }

        /// <summary>
        /// Levels are kept in the order the file lists them, which Save keeps sorted by number.
        /// </summary>
        private void Load()
        {
            var parser = new StringParser(ResourceLoader.ReadAllText(Path));
            parser.ReadString(LevelCountToken);
            var levelCount = int.Parse(parser.ReadString());
            foreach (var i in Helper.Traverse(levelCount))
            {
                parser.ReadString(LevelToken);
                var level = new Index1<LevelSet>(int.Parse(parser.ReadString()));
                var sublevel = new Index1<SublevelSet>(int.Parse(parser.ReadString()));
                parser.ReadString(NameToken);
                var levelName = parser.ReadString().Replace('_', ' ');
                LevelPairList.Add(new LevelPair(new LevelNumber(level, sublevel), levelName, LevelData.Read(parser)));
            }
        }

        private int FindIndex(LevelNumber levelNumber)
        {
            return LevelPairList.FindIndex(p => CompareHelper.IsEqual(p.LevelNumber, levelNumber));
        }
    }
}
