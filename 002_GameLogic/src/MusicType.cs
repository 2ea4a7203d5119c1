namespace GameLogic
{
    /// <summary>
    /// None stops the music.
    /// </summary>
    public enum MusicType
    {
        None = 0,
        Menu,
        Gameplay
    }
}
