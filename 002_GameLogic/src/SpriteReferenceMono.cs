using System.Collections.Generic;
using UnityEngine;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// Sprites set in the inspector, looked up by name.
    /// </summary>
    public class SpriteReferenceMono : MonoBehaviour
    {
        public List<Sprite> SpriteList = new List<Sprite>();

        /// <summary>
        /// Null when no sprite has the name.
        /// </summary>
        public Sprite GetSpriteIfExist(string spriteName)
        {
            foreach (Sprite sprite in SpriteList)
            {
                if (sprite != null && sprite.name == spriteName)
                {
                    return sprite;
                }
            }
            return null;
        }

        /// <summary>
        /// Logs an error and gives null when no sprite has the name.
        /// </summary>
        public Sprite GetSprite(string spriteName)
        {
            Sprite sprite = GetSpriteIfExist(spriteName);
            if (sprite == null)
            {
                Debug.LogError(string.Format("Unable to find sprite '{0}' on '{1}'", spriteName, gameObject.name));
            }
            return sprite;
        }

        /// <summary>
        /// The small crystal of a palette slot.
        /// </summary>
        public Sprite GetSmallCrystalSprite(Index1<PaletteSlot> paletteSlotIndex)
        {
            return GetSprite("SmallCrystal" + Helper.Digit2(paletteSlotIndex.Value));
        }
    }
}
