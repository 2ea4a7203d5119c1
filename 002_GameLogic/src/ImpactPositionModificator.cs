using Utils;

namespace GameLogic
{
    /// <summary>
    /// One push away from the centre, weaker further out.
    /// </summary>
    public class ImpactPositionModificator : PositionModificator
    {
        public ImpactPositionModificator(float amplitude, Index2<LevelGrid> centerCellCoord) : base(amplitude, centerCellCoord)
        {
        }

        protected override float GetStrength(float distance)
        {
            return Amplitude / distance;
        }
    }
}
