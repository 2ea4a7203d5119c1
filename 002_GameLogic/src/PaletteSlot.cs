using Utils;

namespace GameLogic
{
    /// <summary>
    /// The slots of the palette file, 0 to 15; a level maps each of its colour slots to one.
    /// </summary>
    public class PaletteSlot : SetInfo1<PaletteSlot>
    {
        public PaletteSlot() : base(16, 0)
        {
        }
    }
}
