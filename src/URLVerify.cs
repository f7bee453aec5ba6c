using System;
using System.Collections.Generic;

namespace IxroLia
{
    /// <summary>
    /// The game server list. It holds one server, from the environment variable GAME_SERVER_URL,
    /// else http://127.0.0.1:5080/game; the address must end in /game (ShopService turns it into
    /// /charge). With one entry the login stage uses it without asking.
    /// </summary>
    public class URLVerify
    {
        public const string DefaultServerUrl = "http://127.0.0.1:5080/game";

        public class ServerOneRecord
        {
            public string id;
            public string name;
            public string http;
            public string notice;
            public string formal;
        }

        public static Dictionary<string, ServerOneRecord> serverDic = Load();

        private static Dictionary<string, ServerOneRecord> Load()
        {
            string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            if (string.IsNullOrEmpty(url))
            {
                url = DefaultServerUrl;
            }
            var record = new ServerOneRecord { id = "1", name = "local", http = url, notice = "", formal = "0" };
            return new Dictionary<string, ServerOneRecord> { { record.id, record } };
        }
    }
}
