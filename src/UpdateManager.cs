using UnityEngine;

namespace IxroLia
{
    /// <summary>Versions reported to the server. There is no resource download: the resources are the app's own.</summary>
    public class UpdateManager
    {
        public class UpdatePot
        {
            public string strLocalClientVersion = Application.version;
            public string clientVersion = Application.version;
            public string localResVersion = Application.version;
            public string deviceId = SystemInfo.deviceUniqueIdentifier;
        }

        private static UpdateManager instance;
        public readonly UpdatePot updatePot = new UpdatePot();

        public static UpdateManager getInstance()
        {
            return instance ?? (instance = new UpdateManager());
        }
    }
}
