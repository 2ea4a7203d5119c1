// The start: does the engine's part for MainMono. It points the engine stand-in at the game's
// data and a writable folder, puts MainMono on an object kept across scene loads (as each scene's
// own MainMono would be), runs the player loop for the frames given (default 300), printing each
// scene loaded, and quits.
using System;
using System.IO;
using GameLogic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int frameCount = args.Length > 0 ? int.Parse(args[0]) : 300;
            Environment.SetEnvironmentVariable("STREAMING_ASSETS_PATH", Path.Combine(AppContext.BaseDirectory, "StreamingAssets"));
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")))
            {
                Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(AppContext.BaseDirectory, "PersistentData"));
            }

            var gameObject = new GameObject("MainMono");
            UnityEngine.Object.DontDestroyOnLoad(gameObject);
            gameObject.AddComponent<MainMono>().StartGame = true;

            string sceneName = SceneManager.GetActiveScene().name;
            for (int frame = 0; frame < frameCount && !PlayerLoop.QuitRequested; frame++)
            {
                PlayerLoop.RunFrames(1);
                if (SceneManager.GetActiveScene().name != sceneName)
                {
                    sceneName = SceneManager.GetActiveScene().name;
                    Console.WriteLine("Scene loaded: " + sceneName);
                }
            }
            PlayerLoop.Quit();
        }
    }
}
