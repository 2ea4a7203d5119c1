/*
 * Holds one named constant whose Value is kept as text and converted only when a Get method is
 * called; DataBase.GetGlobalConstant finds a row by its Type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace DataBaseLib
{
    public class GlobalConstantTable : DataBaseTable
    {
        public GlobalConstantType Type;
        public string Value;

        public override void DeserializeVirt(Dictionary<string, object> dict)
        {
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref Type, "Type", MiniJSON.MiniJsonHelper.ConvertEnum<GlobalConstantType>(i => (GlobalConstantType)i));
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref Value, "Value", MiniJSON.MiniJsonHelper.ConvertString);
        }

        public string GetString()
        {
            return Value;
        }

        /// <summary>
        /// Parsing with the invariant culture reads "0.5" the same way on any device locale. Text
        /// that is not a number throws FormatException, and GetInt also throws OverflowException
        /// when the number is outside the int range.
        /// </summary>
        public float GetFloat()
        {
            return float.Parse(Value, CultureInfo.InvariantCulture);
        }

        public int GetInt()
        {
            return int.Parse(Value, CultureInfo.InvariantCulture);
        }
    }
}
