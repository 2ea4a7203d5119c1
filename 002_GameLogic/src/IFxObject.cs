namespace GameLogic
{
    /// <summary>
    /// An effect object in the scene.
    /// </summary>
    public interface IFxObject
    {
        void Destroy();
    }
}
