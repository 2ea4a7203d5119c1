using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// The music source, which remembers whether the track it started is still playing.
    /// </summary>
    public class MusicSourceInfo
    {
        public interface IListener
        {
            void OnMusicStop();
        }

        public readonly AudioSource AudioSource;
        private bool Playing;

        public MusicSourceInfo(AudioSource audioSource)
        {
            AudioSource = audioSource;
        }

        /// <summary>
        /// A null clip stops the music.
        /// </summary>
        public void Play(AudioClip audioClip, float volume)
        {
            AudioSource.Stop();
            AudioSource.clip = audioClip;
            AudioSource.volume = volume;
            AudioSource.loop = false;
            if (audioClip != null)
            {
                AudioSource.Play();
            }
            Playing = AudioSource.isPlaying;
        }

        /// <summary>
        /// True once, on the first check after the track it started has stopped by itself.
        /// </summary>
        public bool Stopped()
        {
            bool stopped = Playing && !AudioSource.isPlaying;
            Playing = AudioSource.isPlaying;
            return stopped;
        }
    }
}
