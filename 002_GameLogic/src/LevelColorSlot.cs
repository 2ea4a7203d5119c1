using Utils;

namespace GameLogic
{
    /// <summary>
    /// The colour slots of a level, 0 to 9; a cell holds one of them or the empty colour, which lies
    /// outside the set.
    /// </summary>
    public class LevelColorSlot : SetInfo1<LevelColorSlot>
    {
        public const int SlotCount = 10;

        public LevelColorSlot() : base(SlotCount, 0)
        {
        }

        public static Index1<LevelColorSlot> EmptyColor()
        {
            return new Index1<LevelColorSlot>(-1);
        }
    }
}
