/*
 * Loads all music and sound-effect clips once, keeps a table from sound type to clip settings, and
 * spawns one child object per played effect under a persistent scene object. Music goes to
 * MusicController, which reports back through OnMusicStop so the next clip of the current group
 * starts. Gameplay music steps through its four clips using an index stored in settings. Effect
 * sources are tracked in a list, and OnUpdate must be called each frame to prune it. The volume
 * properties write to SettingsManager before pushing the value to live sources or the music
 * controller.
 */
using DataBaseLib;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Utils;

namespace GameLogic
{
    public class SoundManager : MusicSourceInfo.IListener
    {
        /// <summary>
        /// Clips for one music type. The menu group is read only at its first entry, and the
        /// gameplay group is indexed by the stored track number.
        /// </summary>
        private class MusicGroup
        {
            public List<AudioClip> AudioClipList;
        }

        /// <summary>
        /// Upper bound for the stored gameplay track index. It must equal the number of clips added
        /// to the gameplay group in Init, since the index is used directly on that list.
        /// </summary>
        private const int GameplayTrackCount = 4;
        private readonly SettingsManager SettingsManager;

        /// <summary>
        /// Name the persistent object is looked up by and renamed to, so a later CreateGameObject
        /// finds and reuses it instead of spawning another.
        /// </summary>
        private const string SoundManagerName = "SoundManager";
        private const string SoundManagerPref = "SoundManagerPref";
        private const string SoundSource2DPref = "SoundSource2DPref";
        private const string SoundSource3DPref = "SoundSource3DPref";

        private GameObject SoundManagerGameObject;
        private MusicController MusicController;

        /// <summary>
        /// Guards Init, which the constructor already calls, so further public calls do not reload
        /// clips or build a second MusicController.
        /// </summary>
        private bool Inited = false;

        /// <summary>
        /// Starts at the enum's default value, so PlayMusic with that value does nothing until
        /// another type has been played.
        /// </summary>
        private MusicType CurrentMusic;

        private readonly System.Random Random = new System.Random();

        private readonly Dictionary<MusicType, MusicGroup> MusicGroupDictionary = new Dictionary<MusicType, MusicGroup>();

        private readonly Dictionary<SoundType, SoundInfo> SoundDictionary = new Dictionary<SoundType, SoundInfo>();

        /// <summary>
        /// Every effect spawned by Play and not yet removed. IsPlaying and Restart treat presence
        /// here as playing, and OnUpdate removes entries whose source stopped or was destroyed.
        /// </summary>
        private readonly List<AudioSourceInfo> SoundSourceInfoList = new List<AudioSourceInfo>();

        public SoundManager(SettingsManager settingsManager)
        {
            SettingsManager = settingsManager;
            Init();
        }

        /// <summary>
        /// Resolved through MainMono's state machine data each time it is read, not cached in a
        /// static field.
        /// </summary>
        public static SoundManager Instance
        {
            get { return MainMono._stateMachine.StateMachineData.SoundManager; }
        }

        /// <summary>
        /// The setter stores the value in settings first, then updates every live effect source.
        /// New effects read the stored value when they are spawned.
        /// </summary>
        public float SoundVolume
        {
            get
            {
                return SettingsManager.SoundVolume.Value;
            }
            set
            {
                SettingsManager.SoundVolume.Value = value;
                this.SetSoundVolume(value);
            }
        }

        /// <summary>
        /// The setter stores the value in settings, then forwards it to MusicController for the
        /// playing track. Later tracks read the stored value in PlayNextMusicInGroup.
        /// </summary>
        public float MusicVolume
        {
            get
            {
                return SettingsManager.MusicVolume.Value;
            }
            set
            {
                SettingsManager.MusicVolume.Value = value;
                this.SetMusicVolume(value);
            }
        }

        public void Init()
        {
            if (Inited)
                return;

            Inited = true;

            // A single clip, which GetMusicGroupNextAudioClip returns for every menu request.
            MusicGroupDictionary[MusicType.Menu] = new MusicGroup
            {
                AudioClipList = new List<AudioClip>
                {
                    RenderHelper.LoadAucioClip("Sound/HGL10-SummerFunWhistle-Chursin"),
                }
            };

            // Exactly GameplayTrackCount clips, in the order the stored track index selects them.
            MusicGroupDictionary[MusicType.Gameplay] = new MusicGroup
            {
                AudioClipList = new List<AudioClip>
                {
                    RenderHelper.LoadAucioClip("Sound/SPA13-SpaSounds-SpringAwakens-Glover-96"),
                    RenderHelper.LoadAucioClip("Sound/PV04-DecemberAmbient-Lasswell-96"),
                    RenderHelper.LoadAucioClip("Sound/PV09-SeptemberAmbient-Lasswell-96"),
                    RenderHelper.LoadAucioClip("Sound/SPA10-SpaSounds-Fragile(Orchestral)-Lukanov-96"),
                }
            };

            // The arguments after the clip name are volume, loop and one-instance. A one-instance
            // sound that is still listed is rewound instead of layered when played again.
            InitSound(SoundType.QuestionShow, "QuestionShow", 1f, true, false);
            InitSound(SoundType.QuestionAnswered, "QuestionAnswered", 1f, true, false);
            InitSound(SoundType.CorrectAnswer, "jingle_chime_12_positive", 1f, false, false);
            InitSound(SoundType.WrongAswer, "jingle_chime_19_negative", 1f, false, false);
            InitSound(SoundType.Click, "ui_menu_button_click_24", 1f, false, false);
            InitSound(SoundType.Click2, "ui_menu_button_error_02", 1f, false, false);
            InitSound(SoundType.Click3, "ui_menu_button_error_05", 1f, false, false);
            InitSound(SoundType.PointsTicker, "points_ticker_bonus_score_reward_single_04", 1f, false, false);
            InitSound(SoundType.BonusScore, "coin_bag_ring_gemstone_item_15", 1f, false, false);
            InitSound(SoundType.Starvation, "ui_menu_button_error_04", 1f, false, false);
            InitSound(SoundType.PointsTickerReset, "points_ticker_bonus_score_reward_single_03", 1f, false, false);
            InitSound(SoundType.PointsTickerCoin, "points_ticker_bonus_score_reward_single_04", 1f, false, false);
            InitSound(SoundType.PointsTickerCoin2, "points_ticker_bonus_score_reward_single_02", 1f, false, false);
            InitSound(SoundType.PointsTickerCoin3, "jingle_chime_12_positive", 1f, false, false);
            InitSound(SoundType.PointsTickerCoin4, "points_ticker_bonus_score_reward_jingle_01", 1f, false, false);
            InitSound(SoundType.Magnet, "Magic_loop_1", 1f, true, false);
            InitSound(SoundType.Scroll, "ui_menu_button_scroll_page_03", 1f, false, false);
            InitSound(SoundType.Scroll2, "ui_menu_button_scroll_20", 1f, false, false);
            InitSound(SoundType.Scroll3, "ui_menu_button_scroll_03", 1f, false, true);
            InitSound(SoundType.Tick, "Menu1C", 1f, false, false);
            InitSound(SoundType.Tock, "jingle_chime_04_positive", 1f, false, false);
            InitSound(SoundType.Tack, "Menu3D", 1f, false, false);
            InitSound(SoundType.Buy, "Menu4A", 1f, false, false);
            InitSound(SoundType.BuyRefused, "coin_bag_ring_gemstone_item_14", 1f, false, false);
            InitSound(SoundType.Reset, "Menu1A", 1f, false, false);
            InitSound(SoundType.Fire, "Fire_2", 1f, false, false);
            InitSound(SoundType.Ice, "Ice_2", 1f, false, true);
            InitSound(SoundType.Water, "weapon_railgun_001", 1f, false, false);
            InitSound(SoundType.PointsAdted, "ui_menu_button_click_24", 1f, false, false);
            InitSound(SoundType.TimerAdded, "ui_menu_button_scroll_17", 1f, false, false);
            InitSound(SoundType.Flowers, "item1C", 1f, false, false);
            InitSound(SoundType.Confetti, "Item1D", 1f, false, false);
            InitSound(SoundType.CorrectDefinition, "Menu4A", 1f, false, false);
            InitSound(SoundType.WaitOnImage, "ui_menu_button_scroll_whoosh_01", 1f, false, false);
            InitSound(SoundType.BonusTimer, "ui_menu_button_scroll_17", 1f, false, true);
            InitSound(SoundType.Reshuffle, "ui_menu_button_scroll_17", 1f, false, false);
            InitSound(SoundType.BoosterSelected, "ui_menu_button_click_24", 1f, false, false);
            InitSound(SoundType.ArrowUnlocked, "ArrowUnlocked", 1f, false, false);
            InitSound(SoundType.BubbleBurst2, "BubbleBurst2", 1f, false, false);
            InitSound(SoundType.ButtonActive, "ButtonActive", 1f, false, false);
            InitSound(SoundType.ButtonClick, "ButtonClick", 1f, false, false);
            InitSound(SoundType.ColorMosaicPositive, "ColorMosaicPositive", 1f, false, false);
            InitSound(SoundType.DotMosaicPositive, "DotMosaicPositive", 1f, false, false);
            InitSound(SoundType.GreedFallDown, "GreedFallDown", 1f, false, false);
            InitSound(SoundType.GreedMoveEnd, "GreedMoveEnd", 1f, false, false);
            InitSound(SoundType.GreedMoveStart, "GreedMoveStart", 1f, false, false);
            InitSound(SoundType.GuiYeah, "GuiYeah", 1f, false, false);
            InitSound(SoundType.ItButtonClick, "ItButtonClick", 1f, false, false);
            InitSound(SoundType.LockRemoved, "LockRemoved", 1f, false, false);
            InitSound(SoundType.MenuSetSoundVolume, "MenuSetSoundVolume", 1f, true, false);
            InitSound(SoundType.NeutralButtonClick, "NeutralButtonClick", 1f, false, false);
            InitSound(SoundType.PuzzleCompleted, "PuzzleCompleted", 1f, false, false);
            InitSound(SoundType.PuzzleSlide, "PuzzleSlide", 1f, false, false);
            InitSound(SoundType.RoofingPolygonRotation, "RoofingPolygonRotation", 1f, false, false);
            InitSound(SoundType.Sparcle, "Sparcle", 1f, false, false);
            InitSound(SoundType.Win, "Win", 1f, false, false);
            InitSound(SoundType.Wipe, "Wipe", 1f, false, false);

            // The scene object and MusicController are set up only after all clips are registered.
            CreateGameObject();
        }

        /// <summary>
        /// Prefixes the name with the Sound folder and wraps the single loaded clip in an array. A
        /// second call for the same type replaces the earlier entry.
        /// </summary>
        private void InitSound(SoundType soundType, string path, float volume, bool loop, bool oneInstance)
        {
            SoundDictionary[soundType] = new SoundInfo(
                soundType,
                volume, 
                loop,
                oneInstance,
                new[] { RenderHelper.LoadAucioClip("Sound/" + path) });
        }

        /// <summary>
        /// Reuses an object already named SoundManager in the scene; otherwise it instantiates the
        /// prefab and renames it so the next lookup finds it.
        /// </summary>
        private void CreateGameObject()
        {
            SoundManagerGameObject = GameObject.Find(SoundManagerName);
            if (SoundManagerGameObject == null)
            {
                SoundManagerGameObject = RenderHelper.CreateGameObject("Sound/" + SoundManagerPref);
                SoundManagerGameObject.name = SoundManagerName;

                // StateMachine loads scenes in single mode. Without this, the object and every
                // effect parented under it would be destroyed on each state change.
                GameObject.DontDestroyOnLoad(SoundManagerGameObject);
            }

            // A MusicController is built on each call, on the reused or new object. This manager
            // becomes its listener so a stopped track can be reported through OnMusicStop.
            MusicController = new MusicController(SoundManagerGameObject);
            MusicController.SetListener(this);
        }

        /// <summary>
        /// A request for the group already playing is ignored, so entering states that share a
        /// music type does not restart the track.
        /// </summary>
        public void PlayMusic(MusicType type)
        {
            if (CurrentMusic != type)
            {
                CurrentMusic = type;
                PlayNextMusicInGroup();
            }
        }

        /// <summary>
        /// Picks the next clip of CurrentMusic and hands it to MusicController at the stored music
        /// volume. It is also the path taken when the controller reports a stop.
        /// </summary>
        private void PlayNextMusicInGroup()
        {
            AudioClip audioClip = GetMusicGroupNextAudioClip(CurrentMusic);

            MusicController.PlayMusic(audioClip, MusicVolume);
        }

        /// <summary>
        /// Menu yields its first clip. Gameplay advances the stored track index before reading it:
        /// for example, a stored 3 becomes 4, reaches GameplayTrackCount, wraps to 0 and returns
        /// the first clip, while a stored 0 yields the second clip. None yields null, and any other
        /// enum value throws.
        /// </summary>
        private AudioClip GetMusicGroupNextAudioClip(MusicType musicType)
        {
            switch (musicType)
            {
                case MusicType.Menu:
                    return MusicGroupDictionary[musicType].AudioClipList.First();
                case MusicType.Gameplay:
                    SettingsManager.GameplayTrack.Value++;
                    if (SettingsManager.GameplayTrack.Value >= GameplayTrackCount)
                    {
                        SettingsManager.GameplayTrack.Value = 0;
                    }
                    return MusicGroupDictionary[musicType].AudioClipList[SettingsManager.GameplayTrack.Value];
                case MusicType.None:
                    return null;
                default:
                    throw new ImpossibleCaseException();
            }
        }

        /// <summary>
        /// Public entry point. Effects are parented under the persistent manager object, so they
        /// outlive scene loads.
        /// </summary>
        public AudioSourceInfo Play(SoundType type)
        {
            return Play(type, SoundManagerGameObject.transform);
        }

        private AudioSourceInfo Play(SoundType type, Transform transform)
        {
            SoundInfo soundInfo = SoundDictionary[type];
            AudioClip audioClip = soundInfo.AudioClipList.First();
            bool oneInstance = soundInfo.OneInstance;
            int loopCount = 1;

            // A one-instance sound that is still listed is rewound in place and null is returned.
            // Callers must accept null, which StopAndDespawn ignores.
            if (oneInstance && IsPlaying(type))
            {
                this.Restart(type);
                return null;
            }

            // Each play instantiates the 2D source prefab. The clip name in the object name only
            // labels it in the hierarchy.
            GameObject gameObject = RenderHelper.CreateGameObject("Sound/" + SoundSource2DPref);
            gameObject.name = "SoundSource_" + audioClip.name;
            gameObject.transform.parent = transform;
            gameObject.transform.localPosition = Vector3.zero;
            AudioSource audioSource = gameObject.GetComponent<AudioSource>();

            // The wrapper gets the current stored sound volume before it is listed, so later
            // SetSoundVolume calls also reach it.
            AudioSourceInfo audioSourceInfo = new AudioSourceInfo(loopCount, soundInfo, audioSource, audioClip, transform);
            audioSourceInfo.RefreshVolume(SoundVolume);

            SoundSourceInfoList.Add(audioSourceInfo);

            return audioSourceInfo;
        }

        /// <summary>
        /// Takes a snapshot with ToList first, because the per-entry overload removes from
        /// SoundSourceInfoList and removing during enumeration would throw.
        /// </summary>
        public void StopAndDespawn(SoundType type)
        {
            List<AudioSourceInfo> list = SoundSourceInfoList.Where(sourceInfo => sourceInfo.SoundInfo.SoundType == type).ToList();

            foreach (AudioSourceInfo audioSourceInfo in list)
            {
                StopAndDespawn(audioSourceInfo);
            }
        }

        /// <summary>
        /// Null is ignored, so the result of a one-instance replay can be passed straight in. The
        /// entry is unlisted before its object is destroyed.
        /// </summary>
        public void StopAndDespawn(AudioSourceInfo sourceInfo)
        {
            if (sourceInfo != null)
            {
                SoundSourceInfoList.Remove(sourceInfo);

                RenderHelper.DestroyGameObject(sourceInfo.AudioSource.gameObject);
            }
        }

        /// <summary>
        /// Advances the music, then prunes effects. An entry whose source already compares equal to
        /// null (Unity's destroyed-object check) is dropped without Destroy. An entry that is no
        /// longer playing is destroyed and dropped.
        /// </summary>
        public void OnUpdate(float elapse)
        {
            MusicController.OnUpdate(elapse);

            SoundSourceInfoList.RemoveAll(
                delegate (AudioSourceInfo audioSourceInfo)
                {
                    if (audioSourceInfo.AudioSource == null)
                    {
                        return true;
                    }
                    if (!audioSourceInfo.AudioSource.isPlaying)
                    {
                        audioSourceInfo.Destroy();
                        return true;
                    }
                    return false;
                });
        }

        private void Restart(SoundType soundType)
        {
            // First cannot throw here, because Play calls this only after IsPlaying found a
            // matching entry. Only the first matching source in the list is rewound.
            AudioSourceInfo sound = SoundSourceInfoList.First(s => s.SoundInfo.SoundType == soundType);
            sound.AudioSource.Stop();
            sound.AudioSource.Play();
        }

        /// <summary>
        /// Presence in the list counts as playing, even for a source that finished this frame but
        /// has not yet been pruned by OnUpdate.
        /// </summary>
        private bool IsPlaying(SoundType soundType)
        {
            return SoundSourceInfoList.Any(s => s.SoundInfo.SoundType == soundType);
        }

        /// <summary>
        /// Reaches only live sources and stores nothing. The SoundVolume setter calls this after
        /// saving the value.
        /// </summary>
        public void SetSoundVolume(float volume)
        {
            foreach (AudioSourceInfo sourceInfo in SoundSourceInfoList)
            {
                sourceInfo.RefreshVolume(volume);
            }
        }

        /// <summary>
        /// Does not store the value. The MusicVolume setter saves it before calling this.
        /// </summary>
        public void SetMusicVolume(float volume)
        {
            MusicController.SetMusicVolume(volume);
        }

        /// <summary>
        /// Callback from MusicController. It replays the menu clip or moves gameplay on to its next
        /// track.
        /// </summary>
        public void OnMusicStop()
        {
            PlayNextMusicInGroup();
        }
    }
}
