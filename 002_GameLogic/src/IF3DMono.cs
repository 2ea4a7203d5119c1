namespace GameLogic
{
    /// <summary>
    /// The script on a Forge3d effect prefab that starts and stops its particles.
    /// </summary>
    public interface IF3DMono
    {
        void OnSpawned();
        void OnDespawned();
    }
}
