using DataBaseLib;
using Utils;

namespace GameLogic
{
///<summary>Стартовые настройки. Данные хранилище задающие состояние головоломки.</summary>
    public class Puzzle2StartSettings : StartSettings
    {
        /// <summary>
        /// Number of different pictures. MatchCount is how many copies of one picture make a set.
        /// </summary>
        public readonly int ImageCount; //Возможные уникальные изображения 
        public readonly int MatchCount; //Сколько одинаковых картинок

        public Puzzle2StartSettings(int imageCount, int matchCount, int row, int column, Index1<LevelSet> levelIndex)
            : base(row, column, PuzzleType.MemoryPuzzle, levelIndex)
        {
            ImageCount = imageCount;
            MatchCount = matchCount;
        }
    }
}
