/*
 * Sends each game request to the native SDK through one lazily created instance. Every public
 * method hands its own name and arguments to Call, which forwards them to the native object held
 * by PluginUserBridgeAndroid. None of them returns a result; replies arrive later as UIEventDefine
 * events raised by that bridge, so callers subscribe to the event rather than wait on the call.
 */
using System.Collections.Generic;

namespace IxroLia
{
    /// <summary>
    /// The game's calls into the native SDK; each passes its arguments to the native method of the
    /// same name, and the answer comes back as a UIEventDefine event.
    /// </summary>
    public class PluginUser
    {
        private static PluginUser _instance;

        /// <summary>
        /// Creates the instance on the first call and returns that same one afterwards.
        /// </summary>
        public static PluginUser getInstance()
        {
            if (_instance == null)
            {
                _instance = new PluginUser();
            }
            return _instance;
        }

        private static void Call(string method, params object[] args)
        {
            PluginUserBridgeAndroid.MLxPluginUserJavaObj.Call(method, args);
        }

        public void login() { Call("login"); }
        public void logoff() { Call("logoff"); }
        public void bind() { Call("bind"); }
        public void refreshToken() { Call("refreshToken"); }
        public void regsitcFeedBack(string userId) { Call("regsitcFeedBack", userId); }
        public void setGameId(string gameId) { Call("setGameId", gameId); }
        public void LoadAD() { Call("LoadAD"); }
        public void ShowAD(bool show) { Call("ShowAD", show); }
        public void PreparePay(string productId, int price) { Call("PreparePay", productId, price); }
        /// <summary>
        /// An object[] given to a params parameter is used as the array itself, so the native Pay
        /// receives each element as its own argument rather than one nested array.
        /// </summary>
        public void Pay(params object[] args) { Call("Pay", args); }
        public void SyncIncompleteOrders() { Call("SyncIncompleteOrders"); }
        public void PrePareSyncIncompleteOrders() { Call("PrePareSyncIncompleteOrders"); }
        public void ShowCash() { Call("ShowCash"); }
        public void Cash(int money) { Call("Cash", money); }
        public void Share(string file, string platform) { Call("Share", file, platform); }
        public void Save2Album(string path) { Call("Save2Album", path); }
        public void ShareWXMiniProgram(string title, string desc, byte[] image, string userId) { Call("ShareWXMiniProgram", title, desc, image, userId); }
        public void OpenAppSetting() { Call("OpenAppSetting"); }
        public void LogGameEvent(string eventName, Dictionary<string, string> values) { Call("LogGameEvent", eventName, values); }
    }
}
