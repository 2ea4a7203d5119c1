namespace GameLogic
{
    /// <summary>
    /// A level of the level database: its number, the name the editor lists it by, and its data.
    /// </summary>
    public class LevelPair
    {
        public readonly LevelNumber LevelNumber;
        public string LevelName;
        public readonly LevelData LevelData;

        public LevelPair(LevelNumber levelNumber, string levelName, LevelData levelData)
        {
            LevelNumber = levelNumber;
            LevelName = levelName;
            LevelData = levelData;
        }
    }
}
