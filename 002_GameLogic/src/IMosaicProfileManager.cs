namespace GameLogic
{
    /// <summary>
    /// What level progress reports to the player's profile.
    /// </summary>
    public interface IMosaicProfileManager
    {
        /// <summary>
        /// Called for each wrong mark the game catches: a colour on a cell of another colour, or,
        /// outside expert mode, a dot on a cell of the selected colour.
        /// </summary>
        void AddMistake(LevelNumber levelNumber);
    }
}
