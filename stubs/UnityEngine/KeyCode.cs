// Stand-in for the engine: keyboard keys, with the engine's values.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }
}
