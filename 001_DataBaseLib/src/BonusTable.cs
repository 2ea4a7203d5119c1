/*
 * Holds one bonus row: its BonusType, which DataBase.GetBonus searches by, plus price and sprite
 * pairs suffixed L2 and L3. DeserializeVirt fills these after the base class reads Id and Name.
 */
using System.Collections.Generic;

namespace DataBaseLib
{
    public class BonusTable : DataBaseTable
    {
        public BonusType Type;
        public int PriceL2;
        public string SpriteL2;
        public int PriceL3;
        public string SpriteL3;

        public override void DeserializeVirt(Dictionary<string, object> dict)
        {
            // The lambda casts the stored number to BonusType, so a number with no matching member
            // still yields a BonusType value.
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref Type, "Type", MiniJSON.MiniJsonHelper.ConvertEnum<BonusType>(i => (BonusType)i));
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref PriceL2, "PriceL2", MiniJSON.MiniJsonHelper.ConvertInt);
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref SpriteL2, "SpriteL2", MiniJSON.MiniJsonHelper.ConvertString);
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref PriceL3, "PriceL3", MiniJSON.MiniJsonHelper.ConvertInt);
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref SpriteL3, "SpriteL3", MiniJSON.MiniJsonHelper.ConvertString);
        }
    }
}
