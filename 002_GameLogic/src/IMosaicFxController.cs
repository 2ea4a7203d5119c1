namespace GameLogic
{
    /// <summary>
    /// What a mosaic effect render may ask of its controller.
    /// </summary>
    public interface IMosaicFxController
    {
    }
}
