/*
 * Keeps a per-user game speed level that cycles through three presets and is saved in PlayerPrefs.
 * The level picks matching entries from the speed, time scale and display arrays. The lazily
 * created Instance loads the saved level on first access, and ChangeSpeed advances it and saves it
 * again.
 */
using UnityEngine;

namespace IxroLia{
public class GameSpeedManager
    {
        private static GameSpeedManager _scManager;
        public static GameSpeedManager Instance{
            get {
                // Created on first access, at which point Init reads the saved level.
                if (_scManager == null) {
                    _scManager = new GameSpeedManager();
                    _scManager.Init();
                }
                return _scManager;
            }
        }

        public GameSpeedManager()
        { }

        const string GameSpeedFLag = "Game_Speed";

        const int SpeedCount = 3;
        private int _speedLevel;
        /// <summary>
        /// These three arrays are indexed by the same _speedLevel; level 1 gives speed 1.25, time
        /// scale 0.875 and a displayed value of 1.5.
        /// </summary>
        readonly float[] _speeds = new float[]{1f ,1.25f ,1.5f};
        readonly float[] _timeScales = new float[]{1f ,0.875f ,0.75f};
        readonly float[] _speedText = new float[]{1f ,1.5f ,2f };       

        /// <summary>
        /// Computed again on each access, so the key changes once a user is present; a UserId of
        /// 123 gives "123Game_Speed".
        /// </summary>
        private string SaveFlag
        {
            get
            {
                string flag = GameSpeedFLag;
                if (DBCache.Inst.user != null)
                {
                    flag = DBCache.Inst.user.UserId + flag;
                }
                return flag;
            }
        }

        private void Init() {
            // With no saved value the level defaults to 1.
            _speedLevel = PlayerPrefs.GetInt(SaveFlag, 1);
            FixSpeedLevel();
        }


        private void FixSpeedLevel()
        {
            // Wraps any level of 3 or more back to 0, so a stored value past the last preset
            // starts over at the first.
            if (_speedLevel >= SpeedCount) {
                _speedLevel = 0;
            }
        }

        /// <summary>
        /// Cycles 0 to 1 to 2 and back to 0, saving after each step.
        /// </summary>
        public void ChangeSpeed()
        {
            _speedLevel++;
            FixSpeedLevel();
            PlayerPrefs.SetInt(SaveFlag, _speedLevel);
            PlayerPrefs.Save();
        }

        public float CurSpeedTxt{
            get {
                return _speedText[_speedLevel];
            }
        }

        public float CurSpeed
        {
            get {
                return _speeds[_speedLevel];
            }
        }

        public float TimeScale
        {
            get {
                return _timeScales[_speedLevel];
            }
        }

        public float GameDeltaTime {
            get {
                // For example, a frame delta of 0.016 at level 2 (speed 1.5) gives 0.024.
                return Time.deltaTime * CurSpeed;
            }
        }



        public int SpeedLevel {
            get {
                return _speedLevel;
            }
        }
    }
}
