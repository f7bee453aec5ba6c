/*
 * Plays background music and one-shot sound effects through two AudioSources on one persistent
 * GameObject, which the Instance getter creates. Effect requests from Play, PlayAudioAccos and
 * PlayByName turn a sound type into a clip name through ConfSoundType and fetch the clip from the
 * pool through a callback. They drop repeats per sound type and push the clip into a static queue,
 * which LateUpdate plays and empties. Music goes through PlaySong, PlaySongClip, PauseSong and
 * StopSong, which fade the music source with DOTween before pausing or clearing it and then run a
 * callback. Init must run after Instance is first read, because it takes the AudioSources from the
 * object created there.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    public class SoundManager
    {
        /// <summary>
        /// Created lazily by the Instance getter; most methods read and write fields through this
        /// reference rather than through this.
        /// </summary>
        private static SoundManager instance;
        /// <summary>
        /// Init sets this to the first AudioSource on the object; it carries the looping background
        /// song.
        /// </summary>
        public AudioSource CurrentMusicSource;
        /// <summary>
        /// Init sets this to the second AudioSource; one-shot effects play here unless a caller
        /// passes its own source.
        /// </summary>
        public AudioSource CurrentFxSource;
        /// <summary>
        /// The persistent GameObject that holds both AudioSources and the AudioListener.
        /// </summary>
        private static UnityEngine.GameObject _obj;

        /// <summary>
        /// Static, so the music switch is shared no matter which SoundManager object reads
        /// MusicEnabled.
        /// </summary>
        private static bool _musicEnabled;
        private string[] GameplaySongs;
        private string MapSong;
        /// <summary>
        /// Init sets this to -1. IncreaseSongCounter cycles it over GameplaySongs, and PlaySong
        /// raises a negative value to 0.
        /// </summary>
        private int _songCounter;

         /// <summary>
         /// Holds, per sound type, the Time.time of the last accepted request, indexed by the
         /// numeric SoundType value; PlayMode.Time compares against it.
         /// </summary>
         private float[] _inPlayingTimeFlags;
           /// <summary>
           /// Holds, per sound type, the frame of the last accepted request; PlayMode.Frame drops a
           /// second request in the same frame.
           /// </summary>
           private int[] _inPlayingFrameFlags;
                      /// <summary>
                      /// Set by OnDisable; while it is true, effects and PlaySongClip do nothing.
                      /// </summary>
                      private bool isDisabled;
        public bool FxEnabled;
        /// <summary>
        /// Counts recent PlayAudioAccos requests. Each accepted request raises it by one and each
        /// step of reduceIsPlayCount lowers it by one.
        /// </summary>
        public int isPlayCount = 0;
        /// <summary>
        /// Cap for requests made with isLimit true.
        /// </summary>
        public int maxPlayCount = 4;
        /// <summary>
        /// Cap for requests made with isLimit false; it is higher, so these requests still pass
        /// when limited ones are refused.
        /// </summary>
        public int limitMaxPlayCount = 10;

        private int cubeSoundNo;

        /// <summary>
        /// Pending task that restarts the song after a jingle; KillAccoWaiter stops it.
        /// </summary>
        private CoroutineTask _afterAcco;
        /// <summary>
        /// Last volume given to PlaySongClip; PlayAfterStringer restores it after a pause fade has
        /// dropped the volume to zero.
        /// </summary>
        private float _songVolume = 1f;
        /// <summary>
        /// 音效剪辑缓存，包含当前关卡的音效文件
        /// </summary>
        private SoundClipPools m_SoundClipPools = new SoundClipPools();
        public static int MaxClipCount = 30;

        /// <summary>
        /// Static queue that the pool callbacks fill and LateUpdate drains, so sounds requested
        /// between two LateUpdate calls play together.
        /// </summary>
        private static List<SoundClip> _queue = new List<SoundClip>();

        /// <summary>
        /// Time.time until which queued clips tagged with config entry 7's name are dropped; each
        /// blocking sound pushes it forward.
        /// </summary>
        private float _muteWillAppear;

        /// <summary>
        /// Alternative clip names that Play uses in turn for Game_TapBlox_Explode.
        /// </summary>
        private string[] normalExSounds;
        /// <summary>
        /// Never reset; Play takes it modulo the array length.
        /// </summary>
        private int soundIndex = 0;

        /// <summary>
        /// 初始化
        /// </summary>
        public static SoundManager Instance
        {
            // The object gets two AudioSources, which Init later reads by index, 0 for music and 1
            // for effects. LogOnSoundManage.instance.RemoveAudoListener runs before this object's
            // own AudioListener is added, and DontDestroyOnLoad keeps the object across scene
            // loads.
            get 
            {
                if (instance == null)
                {
                    _obj = new GameObject("SoundManager");
                    instance = new SoundManager();

                    _obj.AddComponent<AudioSource>();
                    _obj.AddComponent<AudioSource>();

                    LogOnSoundManage.instance.RemoveAudoListener();
                    _obj.AddComponent<AudioListener>();
                    Object.DontDestroyOnLoad(_obj);
                   }
                return instance;
            }
        }

        /// <summary>
        /// 初始化加载音频设置
        /// </summary>
        public void Init()
        {
            // Reads the sources in the order the Instance getter added them.
            AudioSource[] audioSources = _obj.GetComponents<AudioSource>();
            if (audioSources != null){
                instance.CurrentMusicSource = audioSources[0];
                instance.CurrentFxSource = audioSources[1];
            }

            // Both flag arrays get max + 1 slots, so sound types used with Play and PlayAudioAccos
            // must have values 0..165; a larger value throws IndexOutOfRangeException inside the
            // clip callback.
            int max = 165;
            instance._inPlayingTimeFlags = new float[max + 1];
            instance._inPlayingFrameFlags = new int[max + 1];

            // PlayerPrefs.GetInt returns 0 for a missing key, so effects and music start switched
            // off until a non-zero value is saved.
            instance.FxEnabled = UnityEngine.PlayerPrefs.GetInt(LogOnSoundManage.instance.isVoice) == 0 ? false : true;
            instance.MusicEnabled = UnityEngine.PlayerPrefs.GetInt(LogOnSoundManage.instance.isMusic) == 0 ? false : true;

            // GameplaySongs has two entries, config ids 139 and 140; MapSong is config 138.
            GameplaySongs = new string[] { ConfSoundType.Get(139).musicName, ConfSoundType.Get(140).musicName };
            MapSong = ConfSoundType.Get(138).musicName;
            // -1 means no gameplay song has been picked yet.
            _songCounter = -1;

            normalExSounds = new string[] { ConfSoundType.Get(141).musicName, ConfSoundType.Get(142).musicName, ConfSoundType.Get(143).musicName, ConfSoundType.Get(144).musicName };
        }

        /// <summary>
        /// Rereads the saved music switch and calls PlaySong, which always stops the current song
        /// and starts a new one only when music is on.
        /// </summary>
        public void ResetMusicEnable()
        {
            instance.MusicEnabled = UnityEngine.PlayerPrefs.GetInt(LogOnSoundManage.instance.isMusic) == 0 ? false : true;
            instance.PlaySong();
        }
        /// <summary>
        /// Rereads the saved effects switch; clips already in the queue are not touched.
        /// </summary>
        public void ResetVoiceEnable()
        {
            instance.FxEnabled = UnityEngine.PlayerPrefs.GetInt(LogOnSoundManage.instance.isVoice) == 0 ? false : true;
        }

        /// <summary>
        /// 加载当前的音频资源
        /// </summary>
        public void LoadCurSceneAudioAssets()
        {
        }




        /// <summary>
        /// 清空全部的音频资源
        /// </summary>
        public void ClearAllAudioAssets()
        {
           
        }
        /// <summary>
        /// Advances the counter with wrap-around over the two songs: -1 becomes 0, 0 becomes 1 and
        /// 1 becomes 0.
        /// </summary>
        public void IncreaseSongCounter()
        {
            Logger.Log("IncreaseSongCounter==");

            Logger.Log("IncreaseSongCounter==" + instance.GameplaySongs[0]);

            Logger.Log("IncreaseSongCounter== over");
            // The pre-increment raises the field first, and the modulo then brings it into
            // 0..Length-1.
            instance._songCounter = ++instance._songCounter % instance.GameplaySongs.Length;
        }
        public bool MusicEnabled
        {
            get
            {
                return _musicEnabled;
            }
            set
            {
                _musicEnabled = value;
            }
        }

        public void OnEnable()
        {
            isDisabled = false;
        }
        public void OnDisable()
        {
            isDisabled = true;
        }

        /// <summary>
        /// Plays and clears everything queued since the last call. While Time.time has not passed
        /// _muteWillAppear, a clip whose Tag equals config 7's name is discarded, not kept for
        /// later. Every other clip plays on its own source or on CurrentFxSource.
        /// </summary>
        public  void LateUpdate()
        {
            int num = SoundManager._queue.Count;
            if(num == 0)
            {
                return;
            }
            for( int i = 0; i< num; ++i)
            {
                SoundClip soundClip = SoundManager._queue[i];
                if(soundClip.Tag != ConfSoundType.Get(7).musicName || instance._muteWillAppear < UnityEngine.Time.time)
                {
                    instance.PlayShort(soundClip.Clip, soundClip.AudioSource,soundClip.Volume);

                }

            }

            SoundManager._queue.Clear();

        }


        /// <summary>
        /// 通过类型播放一个音效
        /// </summary>
        /// <param name="SoundTag"></param>
        public void PlayAudioAccos(SoundType prosTag, PlayMode mode = PlayMode.Frame, AudioSource audioSource = null, float volume = 1f, bool isLimit = false)
        {
            // The countdown task starts before the enabled checks, so it also starts for a request
            // that is refused below.
            if (isPlayCount == 0)
            {
                TaskManager.Instance.CreateTask(reduceIsPlayCount(), null, true, true);
            }

            if(instance == null)
            {
                return;
            }

            if (!instance.FxEnabled || instance.isDisabled)
            {
                return;
            }

            // Example: with isPlayCount at 4, a request with isLimit true returns here, while one
            // with isLimit false is accepted and raises the count to 5. At 10 both kinds are
            // refused.
            if (isLimit)
            {
                if (isPlayCount >= maxPlayCount)
                {
                    return;
                }
                else
                {
                    isPlayCount++;
                }
            }
            else
            {
                if (isPlayCount >= limitMaxPlayCount)
                {
                    return;
                }
                else
                {
                    isPlayCount++;
                }
            }

            // The clip arrives through a callback, and the filtering below runs only then; a null
            // clip is ignored.
            m_SoundClipPools.GetSoundClip(ConfSoundType.Get(prosTag.GetHashCode()).musicName, delegate (SoundClip soundClip)
            {
                if(soundClip == null)
                {
                    return;
                }

                int SoundTag = (int)prosTag;

                // Time mode drops a request while the last accepted play of the same type is still
                // within its clip length. Example: clip length 1.5, last play at 10, request at 11
                // gives 1 < 1.5, so it is dropped; at 11.6 it plays.
                if (mode == PlayMode.Time && UnityEngine.Time.time - instance._inPlayingTimeFlags[SoundTag] < soundClip.Clip.length)
                {
                    return;
                }
                
                // Frame mode accepts at most one request per sound type per frame.
                if (mode == PlayMode.Frame && UnityEngine.Time.frameCount == instance._inPlayingFrameFlags[SoundTag])
                {
                    return;
                }
                
                // Both stamps are updated whichever mode was used, so a later call in the other
                // mode also sees this play.
                instance._inPlayingTimeFlags[SoundTag] = UnityEngine.Time.time;
                instance._inPlayingFrameFlags[SoundTag] = UnityEngine.Time.frameCount;
                
                // A blocking sound extends the mute window to the end of its own clip; LateUpdate
                // reads that window.
                if (instance.IsBlocking(prosTag))
                {
                    instance._muteWillAppear = UnityEngine.Time.time + soundClip.Clip.length;
                }
                
                // The source and volume are stored on the pooled SoundClip, and LateUpdate reads
                // them back; a null source means CurrentFxSource.
                soundClip.SetAudioSource(audioSource);
                soundClip.SetVolume(volume);
                
                _queue.Add(soundClip);
            });
        }

           /// <summary>
           /// Countdown for isPlayCount. Each pass lowers the count by one, waits
           /// TaskManager.PointTwoSecond and starts a fresh task of itself. The count is always 0
           /// when the task is created, so it first waits one frame, which lets the request that
           /// started it raise the count.
           /// </summary>
           public IEnumerator reduceIsPlayCount()
        {
            if (isPlayCount == 0)
            {
                yield return null;
            }
            // The loop ends once the counter is at zero; the next play restarts it.
            if (isPlayCount <= 0)
            {
                yield break;
            }
            isPlayCount--;

            yield return TaskManager.PointTwoSecond;

            TaskManager.Instance.CreateTask(reduceIsPlayCount(), null, true, true);
        }

        /// <summary>
        /// 通过名称播放
        /// </summary>
        /// <param name="soundTag"></param>
        public  void PlayByName(string soundTag)
        {
            // Enum.Parse matches the name case-sensitively and throws ArgumentException when it is
            // not a SoundType member.
            SoundType mEnum = (SoundType)System.Enum.Parse(typeof(SoundType), soundTag);

            Play(mEnum, PlayMode.Frame, null, 1f);
        }
        
        /// <summary>
        /// 通过类型播放一个音效
        /// </summary>
        /// <param name="tag"></param>
        public void Play(SoundType tag, PlayMode mode = PlayMode.Frame, AudioSource audioSource = null, float volume = 1f)
        {
            if(instance == null)
            {
                return;
            }

            if (!instance.FxEnabled || instance.isDisabled)
            {
                return;
            }
            // Unlike PlayAudioAccos, there is no isPlayCount cap here; only the enabled switches
            // and the per-type filters apply.
            string musicName = ConfSoundType.Get((int)tag).musicName;

            if (tag == SoundType.Game_TapBlox_Explode)
            {
               // The explode sound rotates through the four names: soundIndex 0 gives config 141,
               // 1 gives 142, and 4 wraps back to 141. The flags below are still kept under
               // Game_TapBlox_Explode, not per variant.
               musicName = normalExSounds[soundIndex++ % normalExSounds.Length];
            }

            m_SoundClipPools.GetSoundClip(musicName, delegate(SoundClip soundClip)
            {
                if (soundClip == null)
                {
                    return;
                }

                if (mode == PlayMode.Time && UnityEngine.Time.time - instance._inPlayingTimeFlags[(int)tag] < soundClip.Clip.length)
                {
                    return;
                }

                if (mode == PlayMode.Frame && UnityEngine.Time.frameCount == instance._inPlayingFrameFlags[(int)tag])
                {
                    return;
                }

                // Stamps and the mute window work as in PlayAudioAccos.
                instance._inPlayingTimeFlags[(int)tag] = UnityEngine.Time.time;
                instance._inPlayingFrameFlags[(int)tag] = UnityEngine.Time.frameCount;

                if (instance.IsBlocking(tag))
                {
                    instance._muteWillAppear = UnityEngine.Time.time + soundClip.Clip.length;
                }

                soundClip.SetAudioSource(audioSource);
                soundClip.SetVolume(volume);

                _queue.Add(soundClip);
            });
        }


        /// <summary>
        /// 判断是否需阻塞类型之外的音效播放
        /// </summary>
        /// <param name="SoundTag"></param>
        /// <returns></returns>
        private  bool IsBlocking(SoundType SoundTag)
        {
            // The sound types listed here open the mute window in Play and PlayAudioAccos; all
            // other types return false.
            switch (SoundTag)
            {
                case SoundType.Game_BombBomb_Explode:
                case SoundType.Game_DiscDisc_Explode:
                case SoundType.Game_ComboSkill:
                case SoundType.Game_RocketBomb_Explode:
                case SoundType.Game_RocketBomb_Rotate:
                case SoundType.Game_RocketRocket_Explode:
                case SoundType.Game_EasterEgg_EndExplode:
                case SoundType.Game_EasterEgg_FirstExplode:
                case SoundType.Game_BigCat_Fall:
                case SoundType.Game_Balloon_Explode01:
                case SoundType.Game_Bubble_Explode01:
                case SoundType.Game_Crate_Explode:
                case SoundType.Game_Bomb_Explde:
                case SoundType.Game_Disc_Explde:
                case SoundType.Game_Disc_Launch:
                case SoundType.Game_Rocket_Explde:
                case SoundType.Game_PigPidEgg_Remove01:
                case SoundType.Game_PigPidEgg_Remove02:
                case SoundType.Game_ClockBrid_Explode:
                case SoundType.Game_Robocon_Remove:
                case SoundType.Game_Crate_Remove:
                case SoundType.Game_ClockBrid_Remove:
                case SoundType.Game_Special_Create:
                    return true;
                default:
                    return false;
            }
        }


        /// <summary>
        /// A null source falls back to CurrentFxSource; PlayOneShot lets several clips overlap on
        /// one source.
        /// </summary>
        private void PlayShort(AudioClip clip, AudioSource audioSource = null, float volume = 1f)
        {
            if(audioSource == null)
            {
                instance.CurrentFxSource.PlayOneShot(clip,volume);
            }
            else
            {
                audioSource.PlayOneShot(clip,volume);
            }
        }

        /// <summary>
        /// 暂停歌曲
        /// </summary>
        /// <param name="afterStop"></param>
        /// <param name="fastStop"></param>
        public  void PauseSong(System.Action afterStop = null, bool fastStop = false)
        {
            // With no manager, no clip or nothing playing, afterStop runs at once. Otherwise the
            // volume fades to 0 over 0.4 s, or 0.24 s with fastStop, and then the source pauses
            // and afterStop runs. The volume stays at 0 until PlayAfterStringer or PlaySongClip
            // sets it again.
            if(instance == null)
            {
                if (afterStop != null)
                {
                    afterStop();
                }
                return;
            }


            if (instance.CurrentMusicSource.clip == null)
            {
                if (afterStop != null)
                {
                    afterStop();
                }

                return;
            }

            bool isPlaying = instance.CurrentMusicSource.isPlaying;

            if (!isPlaying)
            {
                if (afterStop != null)
                {
                    afterStop();
                }

                return;
            }

            // DOFade tweens AudioSource.volume; isPlaying is checked again because the source may
            // have stopped during the fade.
            instance.CurrentMusicSource.DOFade(0f, !fastStop ? 0.4f : 0.24f).OnComplete(delegate()
            {
                if (instance.CurrentMusicSource.isPlaying)
                {
                    instance.CurrentMusicSource.Pause();
                }

                if (afterStop != null)
                {
                    afterStop();
                }
            });
        }

        /// <summary>
        /// 强制停止一切音效
        /// </summary>
        public void ForceStopAll()
        {
            // The clip is cleared, and switching the source off and on stops its one-shot sounds.
            instance.CurrentFxSource.clip = null;
            instance.CurrentFxSource.enabled = false;
            instance.CurrentFxSource.enabled = true;
        }

        /// <summary>
        /// 停止歌曲
        /// </summary>
        public  void StopSong(System.Action afterStop = null, bool fastStop = false)
        {
            // afterStop always runs, either at once or after the fade. When a clip is set but not
            // playing, ClearSong still runs, so the clip is removed and the source disabled.
            if(instance == null)
            {
                if (afterStop != null)
                {
                    afterStop();
                }
                return;
            }

            if (instance.CurrentMusicSource.clip == null)
            {
                if (afterStop != null)
                {
                    afterStop();
                }

                return;
            }

            bool isPlaying = instance.CurrentMusicSource.isPlaying;

            if (!isPlaying)
            {
                instance.ClearSong(afterStop);
                return;
            }

            // Uses the same fade times as PauseSong but ends with Stop and ClearSong.
            instance.CurrentMusicSource.DOFade(0f, !fastStop ? 0.4f : 0.24f).OnComplete(delegate()
            {
                if (instance.CurrentMusicSource.isPlaying)
                {
                    instance.CurrentMusicSource.Stop();
                }

                instance.ClearSong(afterStop);
            });
        }

        /// <summary>
        /// 清除播放列表
        /// </summary>
        /// <param name="afterStop"></param>
        private void ClearSong(System.Action afterStop)
        {
            AudioClip clip = instance.CurrentMusicSource.clip;
            // The source is left disabled; PlaySongClip turns it on again before playing.
            instance.CurrentMusicSource.clip = null;
            instance.CurrentMusicSource.enabled = false;

            if (afterStop != null)
            {
                afterStop();
            }
        }

        /// <summary>
        /// 歌曲播放开关接口
        /// </summary>
        public  void PlaySong()
        {
            // Any pending resume from PlayAcco is cancelled and the current song fades out before
            // the music switch is checked, so turning music off still stops the song.
            instance.KillAccoWaiter();
            instance.StopSong();

            if (!_musicEnabled)
            {
                return;
            }

            // GetCurrentStage must not be null here. Outside gameplay the map song plays at volume
            // 0.5; in gameplay the boss check picks config 140 over 139, also at 0.5.
            short stageId = StageManager.getInstance().GetCurrentStage().stageId;

            if (stageId != StageManager.GAMEPLAY)
            {
                // 背景 BGM 采用名称加载
                m_SoundClipPools.GetSoundClip(instance.MapSong, delegate(SoundClip soundClip) {
                    instance.PlaySongClip(soundClip.Clip, 0.5f);
                });
                return;
            }

            // This only raises a negative counter to 0; the song below depends on the boss check,
            // not on the counter.
            if (instance._songCounter < 0)
            {
                instance._songCounter = 0;
            }

            if (LevelManager.Instance.IsBossLevel())
            {
                m_SoundClipPools.GetSoundClip(ConfSoundType.Get(140).musicName, delegate(SoundClip soundClip)
                {
                    instance.PlaySongClip(soundClip.Clip, 0.5f);
                });
            }
            else
            {
                m_SoundClipPools.GetSoundClip(ConfSoundType.Get(139).musicName, delegate(SoundClip soundClip)
                {
                    instance.PlaySongClip(soundClip.Clip, 0.5f);
                });
            }
        }

        public void PlayAcco(SoundType Acco,bool shouldPlaySong = false)
        {
            // Cancels a pending resume before the enabled checks, so even a refused call drops it.
            instance.KillAccoWaiter();

            if(instance == null)
            {
                return;
            }

            if(instance.isDisabled || !instance.FxEnabled )
            {
                return;
            }

            m_SoundClipPools.GetSoundClip(ConfSoundType.Get((int)Acco).musicName, delegate(SoundClip soundClip)
            {
                // The song pauses with the short fade, and then the jingle plays on
                // CurrentFxSource. With shouldPlaySong, a task waits for the jingle's length and
                // restarts the music; it is kept in _afterAcco so the next PlayAcco or PlaySong
                // can stop it.
                instance.PauseSong(delegate()
                {
                    instance.CurrentFxSource.PlayOneShot(soundClip.Clip);

                    if (shouldPlaySong)
                    {
                        CoroutineTask afterAcco = new CoroutineTask();
                        afterAcco.Init(instance.PlayAfterStringer(soundClip.Clip.length), null, true);

                        instance._afterAcco = afterAcco;
                        TaskManager.Instance.StartTask(instance._afterAcco);
                    }
                }, true);
            });
        }


        /// <summary>
        /// Stops and forgets the pending resume task; does nothing when there is none.
        /// </summary>
        private void KillAccoWaiter()
        {
            if( instance._afterAcco == null)
            {
                return;
            }
            TaskManager.Instance.StopTask(instance._afterAcco, false);
            instance._afterAcco = null;

        }
                
                /// <summary>
                /// Waits for the jingle length plus one frame, restores the volume the pause fade
                /// lowered, then plays the music source.
                /// </summary>
                private IEnumerator PlayAfterStringer(float AccoClipLength)
        {
            yield return TaskManager.Instance.GetWaitForSecond(AccoClipLength);
            yield return null;
            instance.CurrentMusicSource.volume = instance._songVolume;
            instance.CurrentMusicSource.Play();
            yield break;
        }




        /// <summary>
        /// Returns 1 outside gameplay. In gameplay, _songCounter 0 gives 0.3, 1 and 2 give 0.6, and
        /// any other value gives 1.
        /// </summary>
        private float GetBgSoundVolumn()
        {
            float currrentVolumn = 1;
            short stageId = StageManager.getInstance().GetCurrentStage().stageId;
            if (stageId == StageManager.GAMEPLAY)
            {
                switch (_songCounter)
                {
                    case 0:
                        currrentVolumn = 0.3f;
                        break;
                    case 1:
                        currrentVolumn = 0.6f;
                        break;
                    case 2:
                        currrentVolumn = 0.6f;
                        break;
                }
            }
            return currrentVolumn;
        }

        /// <summary>
        /// 播放音效剪辑
        /// </summary>
        /// <param name="clip"></param>
        /// <param name="volumn"></param>
        public void PlaySongClip(AudioClip clip, float volumn = 1f)
        {
            // Does nothing while disabled or with music off. Otherwise the current song stops with
            // the normal fade, and the callback sets the clip, turns looping on, enables the
            // source, applies and remembers the volume, and plays.
            if (instance == null)
            {
                return;
            }

            if (instance.isDisabled || !instance.MusicEnabled)
            {
                return;
            }

            instance.StopSong(delegate {
                instance.CurrentMusicSource.clip = clip;
                instance.CurrentMusicSource.loop = true;
                instance.CurrentMusicSource.enabled = true;
                instance.CurrentMusicSource.volume = volumn;
                instance._songVolume = volumn;
                instance.CurrentMusicSource.Play();
            });
        }

        /// <summary>
        /// 预加载一些音效
        /// </summary>
        public void PreLoadSound()
        {
            // Loads these two types ahead of time so their clips are already in the pool when
            // first requested.
            SoundType[] sounds = { SoundType.Game_Win_StarCongratulate, SoundType.Game_OpenWinClear };

            for (int i = 0; i < sounds.Length; ++i)
            {
                // Names are lowercased for the asset bundle lookup; OnPreLoadCallback stores each
                // clip under the name the loaded data reports.
                string name = ConfSoundType.Get((int)sounds[i]).musicName.ToLower();
                AssetBundleManager.GetInstance().LoadAssetAsyncByName(name, OnPreLoadCallback);
            }
        }

        private void OnPreLoadCallback(AssetBundleData data)
        {
            string audioName = data.Name;

            AudioClip mSoundClip = data.getAsset<AudioClip>(audioName);

            m_SoundClipPools.SaveClipByName(audioName, mSoundClip);

        }
    }
}
