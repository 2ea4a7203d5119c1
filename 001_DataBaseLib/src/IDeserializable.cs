using System.Collections.Generic;

namespace MiniJSON
{
    /// <summary>
    /// A type that fills itself from a JSON object given by MiniJSON.Json.Deserialize.
    /// </summary>
    public interface IDeserializable
    {
        void Deserialize(Dictionary<string, object> dict);
    }
}
