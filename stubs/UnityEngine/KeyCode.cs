// Stand-in for the engine: keyboard keys, with the engine's values.
namespace UnityEngine
{
    public enum KeyCode
    {
        C = 99,
        P = 112,
        S = 115,
        LeftShift = 304,
        LeftControl = 306
    }
}
