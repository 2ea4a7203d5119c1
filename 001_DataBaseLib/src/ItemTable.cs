/*
 * Holds one item row: a localized caption id, a price, sprite and object names, an index and an
 * ItemType. DeserializeVirt fills these after the base class reads Id and Name.
 */
using System.Collections.Generic;

namespace DataBaseLib
{
    public class ItemTable : DataBaseTable
    {
        public int CaptionLocalized;
        public int Price;
        public string GameObjectName;
        public int Index;
        public string Sprite;
        public ItemType Type;

        public override void DeserializeVirt(Dictionary<string, object> dict)
        {
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref CaptionLocalized, "CaptionLocalized", MiniJSON.MiniJsonHelper.ConvertInt);
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref Price, "Price", MiniJSON.MiniJsonHelper.ConvertInt);
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref GameObjectName, "GameObjectName", MiniJSON.MiniJsonHelper.ConvertString);
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref Index, "Index", MiniJSON.MiniJsonHelper.ConvertInt);
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref Sprite, "Sprite", MiniJSON.MiniJsonHelper.ConvertString);
            // As with the other enum fields, the lambda casts the stored number, so an
            // out-of-range number still gives an ItemType value.
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref Type, "Type", MiniJSON.MiniJsonHelper.ConvertEnum<ItemType>(i => (ItemType)i));
        }

        /// <summary>
        /// Throws through DataBase.GetLocalizedText when CaptionLocalized has no text entry.
        /// </summary>
        public string GetCaption()
        {
            return DataBase.GetLocalizedText(CaptionLocalized);
        }
    }
}
