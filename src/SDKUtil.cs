/*
 * Holds SDK-facing state and the callbacks that the native SDK plugin uses to reach the game.
 * Server id and account type are looked up once from the saved login server and then cached. The
 * ad flow works through the static cached, showTip and lastIndex fields. LoadAD preloads an ad,
 * ShowAD records which ad type was asked for, and the OnAD* callbacks parse the plugin's
 * comma-separated messages to update the cache, show a load error, or, after a reward, notify the
 * server and the UI. SDK login keeps its user id and token in SDKData.
 */
using IxroLia;
using UnityEngine;

namespace IxroLia
{
	public class SDKUtil
	{
		/// <summary>
		/// On first use, scans URLVerify.serverDic for the record whose http value equals the saved
		/// LoginedServer string. The loop does not stop early, so the last match wins, and with no
		/// match the value stays "-1" and the scan runs again on the next read.
		/// </summary>
		public static string FormatAccount
		{
			get
			{
				if (formatAccount == "-1")
				{
					string @string = PlayerPrefs.GetString("LoginedServer");
					foreach (System.Collections.Generic.KeyValuePair<string, URLVerify.ServerOneRecord> keyValuePair in URLVerify.serverDic)
					{
						if (keyValuePair.Value.http.Equals(@string))
						{
							formatAccount = keyValuePair.Value.formal;
						}
					}
				}
				return formatAccount;
			}
		}

		/// <summary>
		/// Resolved the same way as FormatAccount but caches the id of the matching record.
		/// </summary>
		public static string ServerId
		{
			get
			{
				if (serverId == "-1")
				{
					string @string = PlayerPrefs.GetString("LoginedServer");
					foreach (System.Collections.Generic.KeyValuePair<string, URLVerify.ServerOneRecord> keyValuePair in URLVerify.serverDic)
					{
						if (keyValuePair.Value.http.Equals(@string))
						{
							serverId = keyValuePair.Value.id;
						}
					}
				}
				return serverId;
			}
		}

		/// <summary>
		/// Ad type from the last ShowAD call; it is reused for the reward request and for both UI
		/// events.
		/// </summary>
		private static POthers.EADType lastIndex;

		private enum PriveniaGameLoginTypeOption
		{
			PriveniaGameLoginType_None,

			PriveniaGameLoginType_Visitor = 1,

			PriveniaGameLoginType_PriveniaApp = 2,

			PriveniaGameLoginType_PriveniaWeb = 4,

			/// <summary>
			/// Default is 6, the bitwise OR of the values 2 and 4.
			/// </summary>
			PriveniaGameLoginType_Default = 6
		}

		/// <summary>
		/// Built once when the type is first used, so UpdateManager's version data must already be
		/// loaded by then, and later changes to it are not reflected.
		/// </summary>
		public static string cliVersion = "App v" + UpdateManager.getInstance().updatePot.strLocalClientVersion + " Res v" + UpdateManager.getInstance().updatePot.localResVersion;

		private static string formatAccount = "-1";

		private static string serverId = "-1";

		/// <summary>
		/// True while a loaded ad is ready; set by OnADLoad and cleared by ShowAD and OnADShow.
		/// </summary>
		private static bool cached = false;

		/// <summary>
		/// Set when ShowAD runs with no cached ad, so a failed load then shows an error tip.
		/// </summary>
		private static bool showTip = false;

		public SDKUtil()
		{
		}

		/// <summary>
		/// Skips the request when an ad is already cached unless force is true, and it clears
		/// showTip so background loads fail silently.
		/// </summary>
		public static void LoadAD(bool force = false)
		{
			if (!force && cached)
			{
				return;
			}
			showTip = false;
			PluginUser.getInstance().LoadAD();
		}

		/// <summary>
		/// Does nothing when ADManager reports no network. Otherwise it consumes the cached flag
		/// and shows the waiting panel until a load or close callback hides it.
		/// </summary>
		public static void ShowAD(POthers.EADType index)
		{
			if (!ADManager.Instance.CheckNet())
			{
				return;
			}
			lastIndex = index;
			if (cached)
			{
				showTip = false;
			}
			else
			{
				showTip = true;
			}
			Debug.Log("onad ShowAD()=> showTip:" + showTip + " cached:" + cached);
			cached = false;
			UIConst.ShowWaitingADPanel(true);
			PluginUser.getInstance().ShowAD(true);
		}

		/// <summary>
		/// A first field of "0" means the load succeeded; for example "0,x" sets cached, while
		/// "1,x" shows the tip only if a ShowAD call is waiting.
		/// </summary>
		public static void OnADLoad(string msg)
		{
			string[] array = msg.Split(new char[]
			{
				','
			});
			UIConst.ShowWaitingADPanel(false);
			Debug.Log("OnADLoad()=> showTip:" + showTip + " cached:" + cached + " msg:" + msg);
			if (array[0].Equals("0"))
			{
				cached = true;
			}
			else if (showTip)
			{
				SimpleTipPanel.Show(PackagedLanguage.AD_err_toString());
			}
		}

		public static void OnADShow(string msg)
		{
			cached = false;
		}

		public static void OnADClick(string msg)
		{
		}

		public static void OnADComplete(string msg)
		{
		}

		/// <summary>
		/// A first field of "0" confirms the reward, which sends the request to the server and then
		/// raises ADRewardSuccessToUI with the stored ad type.
		/// </summary>
		private static void LookAdSuccess(string msg)
		{
			string[] array = msg.Split(new char[]
			{
				','
			});
			if (array[0].Equals("0"))
			{
				SendToServer();
				Singleton.Instance.TriggerHandler<POthers.EADType>(UIEventDefine.ADRewardSuccessToUI, lastIndex);
			}
		}

		public static void OnADReward(string msg)
		{
			LookAdSuccess(msg);
		}

		public static void OnADClose(string msg)
		{
			UIConst.ShowWaitingADPanel(false);
			Singleton.Instance.TriggerHandler<POthers.EADType>(UIEventDefine.ADCloseToUI, lastIndex);
		}

		private static void SendToServer()
		{
			LookADRequest lookADRequest = new LookADRequest(new System.Action<POthers.STC_LOOK_AD_MSG>(OnLookAD));
			((POthers.CTS_LOOK_AD_MSG)lookADRequest.baseMessage.MessageData).Type = lastIndex;
			MsgSender.Instance.Send(lookADRequest, false);
		}

		private static void OnLookAD(POthers.STC_LOOK_AD_MSG obj)
		{
			Logger.Log("OnLookAD Ok  STC_LOOK_AD_MSG");
		}

		/// <summary>
		/// An empty SDK user id counts as not logged in; both id and token are set to "-1" before
		/// the plugin login starts.
		/// </summary>
		public static void CheckSDKBind()
		{
			Logger.Log("检测SDK绑定");
			if (string.IsNullOrEmpty(SDKData.Instance.SDKUserId))
			{
				Logger.Log("未登錄");
				SDKData.Instance.SDKUserId = "-1";
				SDKData.Instance.SDKToken = "-1";
				SDKLogin();
			}
		}

		public static void SDKLogin()
		{
			PluginUser.getInstance().login();
		}

		/// <summary>
		/// Derives the same composite id as SDKLogUtil.GetUserInfo and stores it in userMsg. It has
		/// no null check, so DBCache.Inst.user must already be set.
		/// </summary>
		public static void StartUMengAndTalkingData()
		{
			DBUser user = DBCache.Inst.user;
			string text = user.UserId;
			if (!user.UserId.Equals("-1"))
			{
				int num = SDKData.Instance.startId + int.Parse(user.UserId);
				text = ConfChannel.Get(1).channelId + num;
				DBCache.Inst.userMsg = text;
			}
		}

		/// <summary>
		/// msg must hold at least two comma-separated fields, the user id then the token, or
		/// reading array[1] throws.
		/// </summary>
		public static void OnSDKLoginSuccess(string msg)
		{
			Debug.Log("OnSDKLoginSuccess");
			SDKData.Instance.sdkLogining = false;
			SDKData.Instance.sdkLogined = true;
			string[] array = msg.Split(new char[]
			{
				','
			});
			Logger.Log("sdk返回：" + array[0]);
			string text = array[0];
			string text2 = array[1];
			SDKData.Instance.SDKUserId = text;
			SDKData.Instance.SDKToken = text2;
			PluginUser.getInstance().regsitcFeedBack(DBCache.Inst.user.UserId);
		}

		public static void OnSDKLoginFail(string msg)
		{
			Debug.Log("OnSDKLoginFail : " + msg);
			SDKData.Instance.sdkLogining = false;
		}
	}
}
