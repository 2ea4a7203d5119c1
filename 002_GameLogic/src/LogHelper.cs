/*
 * Extension methods that turn vectors and level numbers into bracketed, comma-separated text for
 * logs.
 */
namespace GameLogic
{
    public static class LogHelper
    {
        public static string Log(this UnityEngine.Vector2 vector)
        {
            // Formatting uses the current culture, so (1.5, 2) prints as [1.5, 2] where the
            // decimal separator is a dot.
            return string.Format("[{0}, {1}]", vector.x, vector.y);
        }

        public static string Log(this UnityEngine.Vector3 vector)
        {
            return string.Format("[{0}, {1}, {2}]", vector.x, vector.y, vector.z);
        }

        public static string Log(this UnityEngine.Vector4 vector)
        {
            return string.Format("[{0}, {1}, {2}, {3}]", vector.x, vector.y, vector.z, vector.w);
        }

        public static string Log(this LevelNumber levelNumber)
        {
            return string.Format("[{0}, {1}]", levelNumber.Level, levelNumber.Sublevel);
        }
    }
}
