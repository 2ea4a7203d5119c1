// Stand-in for the engine: the engine's own part, running the scripts frame by frame.
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Not engine API: the host and tests call it.
    /// </summary>
    public static class PlayerLoop
    {
        private static bool HasQuit;

        /// <summary>
        /// Set by Application.Quit; RunFrames then stops after the current frame.
        /// </summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>
        /// Each frame: Awake then Start on active behaviours that have not had them, then Update and
        /// OnGUI on every active behaviour; then Time.time moves on by Time.deltaTime.
        /// </summary>
        public static void RunFrames(int count)
        {
            for (int frame = 0; frame < count && !HasQuit; frame++)
            {
                foreach (MonoBehaviour behaviour in ActiveBehaviours())
                {
                    if (!behaviour.Awoken)
                    {
                        behaviour.Awake();
                    }
                }
                foreach (MonoBehaviour behaviour in ActiveBehaviours())
                {
                    if (!behaviour.Started && IsActive(behaviour))
                    {
                        behaviour.Started = true;
                        behaviour.SendMessageNow("Start");
                    }
                }
                Send("Update");
                Send("OnGUI");
                Input.EndFrame();
                GUILayout.EndFrame();
                Time.time += Time.deltaTime;
                if (QuitRequested)
                {
                    Quit();
                }
            }
        }

        /// <summary>
        /// Sends OnApplicationQuit to the active behaviours, once; later frames do not run.
        /// </summary>
        public static void Quit()
        {
            if (!HasQuit)
            {
                HasQuit = true;
                QuitRequested = true;
                Send("OnApplicationQuit");
            }
        }

        /// <summary>
        /// A new run, for a test: every object of the loaded scenes goes, kept ones too, and no
        /// quit is pending.
        /// </summary>
        public static void Reset()
        {
            HasQuit = false;
            QuitRequested = false;
            foreach (GameObject gameObject in GameObject.All.ToArray())
            {
                if (gameObject.transform.ParentTransform is null)
                {
                    Object.Destroy(gameObject);
                }
            }
        }

        private static void Send(string methodName)
        {
            foreach (MonoBehaviour behaviour in ActiveBehaviours())
            {
                if (IsActive(behaviour))
                {
                    behaviour.SendMessageNow(methodName);
                }
            }
        }

        /// <summary>
        /// A snapshot, since scripts add and destroy behaviours while it is walked.
        /// </summary>
        private static MonoBehaviour[] ActiveBehaviours() => MonoBehaviour.Live.Where(IsActive).ToArray();

        private static bool IsActive(MonoBehaviour behaviour) => !behaviour.Destroyed && behaviour.isActiveAndEnabled;
    }
}
