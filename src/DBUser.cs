/*
 * Holds the user id, game id, token and Archversion and persists them in Unity PlayerPrefs rather
 * than a SQLite table, so its insert and save handler methods do nothing. Load reads each key with
 * a default for missing values, Save writes all four and flushes, and Clear resets to defaults and
 * saves. The defaults "-1" and the empty string mark a field as not set for the validity checks.
 */
namespace IxroLia
{
	/// <summary>
	/// 数据-用户系统-用户模块-用户数据库。
	/// </summary>
	public class DBUser : DBHandler
    {
        const string Key_UserId = "KuaiUserId";
        const string Key_GameId = "KuaiGameId";
        const string Key_Token = "KuaiToken";
        const string Key_Archversion = "KuaiArchversion";
        const string Default_UserId = "-1";
        const string Default_GameId = "";
        const string Default_Token = "-1";
        const string Default_Name = "";
        const int Default_Archversion = 0;

        public DBUser()
		{
		}

        public void Clear()
        {
            UserId = Default_UserId;
            Token = Default_Token;
            GameId = Default_GameId;
            Archversion = Default_Archversion;
            // Saving writes the defaults out, so the next Load also sees no user.
            Save();
        }

        private string userId = Default_UserId;

        private string token = Default_Token;

        private string gameId = Default_GameId;

        private int archversion = Default_Archversion;

        private string userName = Default_Name;

        public bool IsUserIdValid()
        {
            // An empty id or the default "-1" both mean no user id has been stored.
            if (string.IsNullOrEmpty(userId) || userId.Equals(Default_UserId))
            {
                return false;
            }
            return true;
        }

        public bool IsGameIdValid() {
            // Only emptiness is checked, since the game id default is the empty string.
            if (string.IsNullOrEmpty (gameId)) {
                return false;
            }
            return true;
        }

        private bool IsTokenValid()
        {
            if (string.IsNullOrEmpty(token) || token.Equals(Default_Token))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// True only when user id, token and game id all differ from their unset defaults.
        /// </summary>
        public bool IsUserValid()
        {
            if (IsUserIdValid() && IsTokenValid() && IsGameIdValid())
            {
                return true;
            }
            return false;
        }

        public string UserId { get { return userId; } set { userId = value; } }
        public string GameId { get { return gameId; } set { gameId = value; } }
        public string Token { get { return token; } set { token = value; } }
        public int Archversion { get { return archversion; } set { archversion = value; } }

        public void Load()
        {
            LoadUserId();
            LoadGameId();
            LoadToken();
            LoadArchversion();
        }

        private void LoadUserId()
        {
            // A missing key yields the Default_ value, so a fresh install reads as not valid.
            UserId = UnityEngine.PlayerPrefs.GetString(Key_UserId, Default_UserId);
        }

        private void LoadGameId()
        {
            GameId = UnityEngine.PlayerPrefs.GetString(Key_GameId, Default_GameId);
        }

        private void LoadToken()
        {
            Token = UnityEngine.PlayerPrefs.GetString(Key_Token, Default_Token);
        }

        private void LoadArchversion()
        {
            Archversion = UnityEngine.PlayerPrefs.GetInt(Key_Archversion, Default_Archversion);
        }

        private void SaveUserId()
        {
            UnityEngine.PlayerPrefs.SetString(Key_UserId, userId);
        }

        private void SaveGameId() {
            UnityEngine.PlayerPrefs.SetString (Key_GameId, gameId);
            // Besides PlayerPrefs, the game id is also pushed to PluginUser on every Save.
            PluginUser.getInstance ().setGameId (gameId);
        }

        private void SaveToken()
        {
            UnityEngine.PlayerPrefs.SetString(Key_Token, token);
        }

        private void SaveArchversion()
        {
            UnityEngine.PlayerPrefs.SetInt(Key_Archversion, archversion);
        }

        public void Save()
        {
            SaveUserId();
            SaveGameId();
            SaveToken();
            SaveArchversion();
            // PlayerPrefs.Save flushes the four values to disk after they are set.
            UnityEngine.PlayerPrefs.Save();
        }

        public static void ClearInEditor()
        {
            // Static, so it resets the stored keys and the extra LoginedServer entry without
            // touching any loaded DBUser or PluginUser; a cached instance keeps its old values
            // until Load runs.
            UnityEngine.PlayerPrefs.SetString(Key_UserId, Default_UserId);
            UnityEngine.PlayerPrefs.SetString(Key_GameId, Default_GameId);
            UnityEngine.PlayerPrefs.SetString(Key_Token, Default_Token);
            UnityEngine.PlayerPrefs.SetInt(Key_Archversion, Default_Archversion);
            UnityEngine.PlayerPrefs.SetString("LoginedServer", "");
            UnityEngine.PlayerPrefs.Save();
        }

        public void insertDBHandler()
        {
        }

        public void saveDBHandler()
        {
        }
    }
}
