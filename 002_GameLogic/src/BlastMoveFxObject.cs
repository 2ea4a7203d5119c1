namespace GameLogic
{
    /// <summary>
    /// A crystal or dot flying into its cell; the cell clears its own trail after landing.
    /// </summary>
    public class BlastMoveFxObject : IFxObject
    {
        public BlastMoveFxObject(MosaicCellRender mosaicCellRender)
        {
        }

        public void Destroy()
        {
        }
    }
}
