namespace GameLogic
{
    /// <summary>
    /// Difficulty. Casual and Professional are the names the profile uses for Normal and Expert;
    /// Unsellected is the difficulty window's name for Undef.
    /// </summary>
    public enum GameplayMode
    {
        Undef,
        Normal,
        Expert,
        Unsellected = Undef,
        Casual = Normal,
        Professional = Expert
    }
}
