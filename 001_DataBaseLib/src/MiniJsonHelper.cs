using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MiniJSON
{
    /// <summary>
    /// Converters from the objects that Json.Deserialize gives (Dictionary&lt;string, object&gt;,
    /// List&lt;object&gt;, long, double, string, bool) to typed fields.
    /// </summary>
    public static class MiniJsonHelper
    {
        /// <summary>
        /// Sets field from dict[key] through convert; a missing key leaves the field as it is.
        /// </summary>
        public static void Deserialize<T>(Dictionary<string, object> dict, ref T field, string key, Func<object, T> convert)
        {
            object value;
            if (dict.TryGetValue(key, out value))
                field = convert(value);
        }

        /// <summary>
        /// A JSON number, or a string of digits such as an object key.
        /// </summary>
        public static int ConvertInt(object value)
        {
            var text = value as string;
            if (text != null)
                return int.Parse(text, CultureInfo.InvariantCulture);

            return Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        public static string ConvertString(object value)
        {
            return (string)value;
        }

        /// <summary>
        /// Enums are stored as their integer value.
        /// </summary>
        public static Func<object, T> ConvertEnum<T>(Func<int, T> fromInt)
        {
            return value => fromInt(ConvertInt(value));
        }

        public static Func<object, List<T>> ConvertList<T>(Func<object, T> convert)
        {
            return value => ((List<object>)value).Select(convert).ToList();
        }

        /// <summary>
        /// A JSON object whose keys are integers.
        /// </summary>
        public static Func<object, Dictionary<int, T>> ConvertDictionary<T>(Func<object, T> convert)
        {
            return ConvertDictionary(ConvertInt, convert);
        }

        public static Func<object, Dictionary<TKey, TValue>> ConvertDictionary<TKey, TValue>(Func<object, TKey> convertKey, Func<object, TValue> convertValue)
        {
            return value => ((Dictionary<string, object>)value).ToDictionary(p => convertKey(p.Key), p => convertValue(p.Value));
        }

        public static T ConvertType<T>(object value)
            where T : IDeserializable, new()
        {
            var result = new T();
            result.Deserialize((Dictionary<string, object>)value);
            return result;
        }
    }
}
