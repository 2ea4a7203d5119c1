// Stand-in for the engine: frame time, moved on by the player loop.
namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// A fixed step; the host or a test may set another.
        /// </summary>
        public static float deltaTime { get; set; } = 1f / 60f;

        /// <summary>
        /// Seconds since the start: the sum of the steps of the frames run.
        /// </summary>
        public static float time { get; set; }
    }
}
