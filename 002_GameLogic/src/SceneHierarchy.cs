namespace GameLogic
{
    /// <summary>
    /// The scene's shared objects; the menus and puzzles hold one and look nothing up.
    /// </summary>
    public class SceneHierarchy
    {
    }
}
