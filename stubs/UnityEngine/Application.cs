// Stand-in for the engine: the application's folders and quitting.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// The read-only data: $STREAMING_ASSETS_PATH, else StreamingAssets under the current folder.
        /// </summary>
        public static string streamingAssetsPath => FromEnvironment("STREAMING_ASSETS_PATH", "StreamingAssets");

        /// <summary>
        /// The writable data: $PERSISTENT_DATA_PATH, else PersistentData under the current folder.
        /// </summary>
        public static string persistentDataPath => FromEnvironment("PERSISTENT_DATA_PATH", "PersistentData");

        /// <summary>
        /// The platform the game runs on; the host or a test sets it.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        /// <summary>
        /// The player loop stops after the current frame and sends OnApplicationQuit.
        /// </summary>
        public static void Quit()
        {
            PlayerLoop.QuitRequested = true;
        }

        private static string FromEnvironment(string variable, string folder)
        {
            string path = Environment.GetEnvironmentVariable(variable);
            return string.IsNullOrEmpty(path) ? Path.Combine(Directory.GetCurrentDirectory(), folder) : path;
        }
    }
}
