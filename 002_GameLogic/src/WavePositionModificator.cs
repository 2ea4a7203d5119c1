using System;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// A ring that runs out from the centre, pushing the cells it passes.
    /// </summary>
    public class WavePositionModificator : PositionModificator
    {
        private const float Speed = 10;

        public WavePositionModificator(float amplitude, Index2<LevelGrid> centerCellCoord) : base(amplitude, centerCellCoord)
        {
        }

        protected override float GetStrength(float distance)
        {
            float fromRing = distance - Time * Speed;
            return Amplitude * (float)Math.Exp(-fromRing * fromRing);
        }
    }
}
