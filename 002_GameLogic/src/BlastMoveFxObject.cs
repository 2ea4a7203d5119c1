namespace GameLogic
{
    /// <summary>
    /// A crystal or dot flying into its cell; the cell clears its own trail after landing.
    /// </summary>
    public class BlastMoveFxObject : IFxObject
    {
        private readonly MosaicCellRender MosaicCellRender;

        public BlastMoveFxObject(MosaicCellRender mosaicCellRender)
        {
            MosaicCellRender = mosaicCellRender;
        }

        public bool InProgress
        {
            get
            {
                return MosaicCellRender.BlastMoveAnimator.InProgress;
            }
        }

        public void Destroy()
        {
        }
    }
}
