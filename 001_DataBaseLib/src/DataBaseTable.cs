/*
 * Base of every data row. Deserialize reads the shared Id and Name, then hands the same dictionary
 * to the subclass's DeserializeVirt for its own fields; the DataBase back-reference is never read
 * from JSON and is set by DataBase.Load.
 */
using System.Collections.Generic;

using MiniJSON;

namespace DataBaseLib
{
    public abstract class DataBaseTable : IDeserializable
    {
        public int Id;
        public string Name;
        public DataBase DataBase;

        public void Deserialize(Dictionary<string, object> dict)
        {
            MiniJsonHelper.Deserialize(dict, ref Id, "Id", MiniJsonHelper.ConvertInt);
            MiniJsonHelper.Deserialize(dict, ref Name, "Name", MiniJsonHelper.ConvertString);

            DeserializeVirt(dict);
        }

        public abstract void DeserializeVirt(Dictionary<string, object> dict);
    }
}
