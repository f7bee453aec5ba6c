// Stand-in for the phone's native SDK (sign-in, billing, ads, share, cash-out, analytics): methods called by name, answers sent back on the player loop.
using System;
using System.Collections;
using System.IO;
using System.Linq;

namespace NativeSdk
{
    public class NativePlugin
    {
        const string UserFile = "native_sdk_user.txt";

        // Billing answers unpaid unless a test sets this.
        public static bool PaymentsSucceed { get; set; }

        readonly Action<string, string> answer;
        string uid, token;

        // callback(eventName, message): eventName is the UIEventDefine member name, e.g. ("SDKLoginSuccess", "uid,token").
        public NativePlugin(Action<string, string> callback)
        {
            answer = callback;
        }

        public void Call(string method, params object[] args) => Invoke(method, args ?? new object[0]);

        public T Call<T>(string method, params object[] args)
        {
            var result = Invoke(method, args ?? new object[0]);
            return result == null ? default : (T)result;
        }

        object Invoke(string method, object[] args)
        {
            switch (method)
            {
                case "login":
                    LoadUser();
                    Answer("SDKLoginSuccess", uid + "," + token);
                    break;
                case "refreshToken":
                    LoadUser();
                    token = NewId();
                    SaveUser();
                    Answer("SDKLoginSuccess", uid + "," + token);
                    break;
                case "logoff":
                    Answer("LogOffSuccess", "");
                    break;
                case "bind":
                    LoadUser();
                    Answer("BindSuccess", uid + "," + token);
                    break;
                case "regsitcFeedBack":
                case "setGameId":
                case "OpenAppSetting":
                case "ShowCash":
                case "SyncIncompleteOrders":
                    break;
                case "LoadAD":
                    Answer("AdLoad", "0");
                    break;
                case "ShowAD":
                    Answer("AdShow", "0");
                    Answer("AdReward", "0");
                    Answer("AdComplate", "0");
                    Answer("AdClose", "0");
                    break;
                case "PreparePay":
                    // Preparing an order pays nothing; the payment itself is Pay.
                    Answer("PreparePaySuccess", Convert.ToString(args[0]));
                    break;
                case "Pay":
                    if (PaymentsSucceed) Answer("PayFinish", "0");
                    else Answer("PayFail", "-1,unpaid");
                    break;
                case "PrePareSyncIncompleteOrders":
                    Answer("SyncIncompleteOrders", "0");
                    break;
                case "Cash":
                    Answer("cashFailure", "-1");
                    break;
                case "Share":
                    Answer("ShareSuccess", "");
                    break;
                case "ShareWXMiniProgram":
                    Answer("ShareWXMiniProgramSuccess", "");
                    break;
                case "Save2Album":
                    Answer(File.Exists(Convert.ToString(args[0])) ? "SaveImageToAlbumSuccess" : "SaveImageToAlbumFail", "");
                    break;
                case "LogGameEvent":
                    Console.WriteLine("[analytics] " + string.Join(" ", args.Select(Format)));
                    break;
                case "IsWeiXinInstalled":
                    return true;
                default:
                    throw new MissingMethodException("NativePlugin", method);
            }
            return null;
        }

        void Answer(string eventName, string message) => UnityEngine.PlayerLoop.Post(() => answer(eventName, message));

        static string Format(object arg) => arg is IDictionary d
            ? "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => k + "=" + d[k])) + "}"
            : Convert.ToString(arg);

        static string NewId() => Guid.NewGuid().ToString("N");

        static string UserPath => Path.Combine(UnityEngine.Application.persistentDataPath, UserFile);

        // The local user is made once and kept in a file: "uid,token".
        void LoadUser()
        {
            if (uid != null) return;
            var parts = File.Exists(UserPath) ? File.ReadAllText(UserPath).Trim().Split(',') : new string[0];
            if (parts.Length == 2)
            {
                uid = parts[0];
                token = parts[1];
                return;
            }
            uid = NewId().Substring(0, 16);
            token = NewId();
            SaveUser();
        }

        void SaveUser()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(UserPath));
            File.WriteAllText(UserPath, uid + "," + token);
        }
    }
}
