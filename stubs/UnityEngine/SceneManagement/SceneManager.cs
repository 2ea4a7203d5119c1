// Stand-in for the engine: scenes, holding only what code creates (no scene content ships).
using System.IO;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static Scene ActiveScene = new Scene("Main");

        public static Scene GetActiveScene() => ActiveScene;

        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        /// <summary>
        /// Takes effect at once. Single makes the scene active (named after the file part of
        /// sceneName) and destroys every root object not kept with DontDestroyOnLoad; Additive
        /// leaves both alone.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Additive)
            {
                return;
            }
            foreach (GameObject gameObject in GameObject.All.ToArray())
            {
                if (!gameObject.Destroyed && gameObject.transform.ParentTransform is null && !gameObject.KeptOnLoad)
                {
                    Object.Destroy(gameObject);
                }
            }
            ActiveScene = new Scene(Path.GetFileNameWithoutExtension(sceneName));
        }
    }

    public struct Scene
    {
        internal Scene(string name)
        {
            this.name = name;
        }

        public string name { get; }
    }

    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }
}
