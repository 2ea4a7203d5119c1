// Stand-in for the engine: the mouse cursor's look.
namespace UnityEngine
{
    public static class Cursor
    {
        /// <summary>
        /// Not engine API: the texture last set, null for the system cursor; the host or a test reads it.
        /// </summary>
        public static Texture2D CurrentTexture { get; private set; }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            CurrentTexture = texture;
        }
    }

    public enum CursorMode
    {
        Auto = 0
    }
}
