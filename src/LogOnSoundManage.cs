using UnityEngine;

namespace IxroLia
{
    /// <summary>
    /// Log-on music and the sound setting keys; the log-on music plays while on the log-on side and stops when the game enters its stages.
    /// </summary>
    public class LogOnSoundManage
    {
        private static LogOnSoundManage _instance;

        public static LogOnSoundManage instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new LogOnSoundManage();
                }
                return _instance;
            }
        }

        public readonly string isMusic = "isMusic";
        public readonly string isVoice = "isVoice";

        private readonly AudioSource source;
        private AudioListener listener;

        private LogOnSoundManage()
        {
            var go = new GameObject("LogOnSoundManage");
            Object.DontDestroyOnLoad(go);
            source = go.AddComponent<AudioSource>();
            source.clip = Resources.Load<AudioClip>("LogOnSound");
            source.loop = true;
            listener = go.AddComponent<AudioListener>();
            SetLogOnSound(true);
        }

        /// <summary>Plays the log-on music (when music is on) or stops it.</summary>
        public void SetLogOnSound(bool on)
        {
            if (on && PlayerPrefs.GetInt(isMusic) != 0)
            {
                source.Play();
            }
            else
            {
                source.Stop();
            }
        }

        /// <summary>Removes the log-on listener so SoundManager's own is the only one.</summary>
        public void RemoveAudoListener()
        {
            if (listener != null)
            {
                Object.Destroy(listener);
                listener = null;
            }
        }
    }
}
