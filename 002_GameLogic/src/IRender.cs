namespace GameLogic
{
    /// <summary>
    /// Something drawn in the scene that is torn down once.
    /// </summary>
    public interface IRender
    {
        bool Destroyed { get; }
        void Destroy();
    }
}
