// Stand-in for the engine: keyboard keys, with the engine's values.
namespace UnityEngine
{
    public enum KeyCode
    {
        P = 112
    }
}
