namespace GameLogic
{
    /// <summary>
    /// Profile for progress that is not the player's (the line solver, the editor): it keeps
    /// nothing.
    /// </summary>
    public class FakeMosaicProfileManager : IMosaicProfileManager
    {
        public void AddMistake(LevelNumber levelNumber)
        {
        }
    }
}
