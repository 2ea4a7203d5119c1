/*
 * A content table row whose deserialization reads no fields from its JSON object.
 */
using System.Collections.Generic;

namespace DataBaseLib
{
    public class SublevelTable : DataBaseTable
    {
        public override void DeserializeVirt(Dictionary<string, object> dict)
        {
        }
    }
}
