using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// One playing sound: its source, started as soon as it is made.
    /// </summary>
    public class AudioSourceInfo
    {
        public readonly AudioSource AudioSource;
        public readonly SoundInfo SoundInfo;

        public AudioSourceInfo(int loopCount, SoundInfo soundInfo, AudioSource audioSource, AudioClip audioClip, Transform transform)
        {
            SoundInfo = soundInfo;
            AudioSource = audioSource;

            AudioSource.clip = audioClip;
            AudioSource.loop = soundInfo.Loop;
            AudioSource.Play();
        }

        /// <summary>
        /// The sound's own volume scaled by the player's sound volume.
        /// </summary>
        public void RefreshVolume(float soundVolume)
        {
            AudioSource.volume = SoundInfo.Volume * soundVolume;
        }

        public void Destroy()
        {
            RenderHelper.DestroyGameObject(AudioSource.gameObject);
        }
    }
}
