// Stand-in for the engine: a text file asset (no asset ships, so a loaded one is empty).
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; } = string.Empty;

        public byte[] bytes => Encoding.UTF8.GetBytes(text);
    }
}
