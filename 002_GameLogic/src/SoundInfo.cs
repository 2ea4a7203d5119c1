using System.Collections.Generic;
using DataBaseLib;
using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// How one sound type plays: its clips, volume, looping and whether only one may play at once.
    /// </summary>
    public class SoundInfo
    {
        public readonly SoundType SoundType;
        public readonly float Volume;
        public readonly bool Loop;
        public readonly bool OneInstance;
        public readonly IList<AudioClip> AudioClipList;

        public SoundInfo(SoundType soundType, float volume, bool loop, bool oneInstance, IList<AudioClip> audioClipList)
        {
            SoundType = soundType;
            Volume = volume;
            Loop = loop;
            OneInstance = oneInstance;
            AudioClipList = audioClipList;
        }
    }
}
