using UnityEngine;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// Sprites shared by many renders, each loaded once.
    /// </summary>
    public class ResourceReferenceManager
    {
        private readonly Array1<PaletteSlot, Sprite> CrystalSprite = new Array1<PaletteSlot, Sprite>(SetInfoHelper.PaletteSlot);

        /// <summary>
        /// The crystal sprite of a palette slot.
        /// </summary>
        public Sprite GetCrystalSprite(Index1<PaletteSlot> paletteSlotIndex)
        {
            if (CrystalSprite[paletteSlotIndex] == null)
            {
                CrystalSprite[paletteSlotIndex] = RenderHelper.LoadSprite("Gameplay/Crystal" + Helper.Digit2(paletteSlotIndex.Value));
            }
            return CrystalSprite[paletteSlotIndex];
        }
    }
}
