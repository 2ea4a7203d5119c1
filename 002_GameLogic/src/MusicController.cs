/*
 * Wraps one AudioSource on the sound manager's object, reusing an existing one or adding one, and
 * drives it through MusicSourceInfo. OnUpdate has to run every frame for the end of a track to be
 * noticed. It asks MusicSourceInfo whether the track stopped since the last check and, if a
 * listener is set, calls its OnMusicStop.
 */
using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// Plays one music track at a time on the sound manager's object and tells its listener when a
    /// track ends by itself.
    /// </summary>
    public class MusicController
    {
        private readonly MusicSourceInfo MusicSourceInfo;
        private MusicSourceInfo.IListener Listener;

        public MusicController(GameObject soundManagerGameObject)
        {
            AudioSource audioSource = soundManagerGameObject.GetComponent<AudioSource>();
            if (audioSource == null)
            {
                audioSource = soundManagerGameObject.AddComponent<AudioSource>();
            }
            MusicSourceInfo = new MusicSourceInfo(audioSource);
        }

        public void SetListener(MusicSourceInfo.IListener listener)
        {
            Listener = listener;
        }

        public void PlayMusic(AudioClip audioClip, float volume)
        {
            MusicSourceInfo.Play(audioClip, volume);
        }

        public void SetMusicVolume(float volume)
        {
            // Changes only the loudness of the current source; the clip is not restarted.
            MusicSourceInfo.AudioSource.volume = volume;
        }

        public void OnUpdate(float elapse)
        {
            if (MusicSourceInfo.Stopped() && Listener != null)
            {
                Listener.OnMusicStop();
            }
        }
    }
}
