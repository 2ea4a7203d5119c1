// Stand-in for the engine: a sound clip and the component that plays it (silently).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        internal AudioClip()
        {
        }

        /// <summary>
        /// Seconds; 0 for the placeholder clips.
        /// </summary>
        public float length { get; internal set; }
    }

    public sealed class AudioSource : Behaviour
    {
        private bool Playing;
        private float StartTime;

        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public bool loop { get; set; }

        public bool isPlaying => Playing && clip != null && (loop || Time.time - StartTime < clip.length);

        public void Play()
        {
            Playing = true;
            StartTime = Time.time;
        }

        public void Stop()
        {
            Playing = false;
        }
    }
}
