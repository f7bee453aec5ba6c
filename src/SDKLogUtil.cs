/*
 * Builds analytics events for the game and passes each one, as a string-to-string dictionary, to
 * PluginUser.getInstance().LogGameEvent. Most public Log methods first call GetUserInfo to read
 * the player's id, level and name from DBCache. They then add a shared block of account, server,
 * platform and channel fields before their own event fields. Server and account type come from
 * SDKUtil, and the platform label comes from the lazily cached PlatForm and PlatFormLog
 * properties. GetUserInfo also stores the derived id in DBCache.Inst.userMsg, which the static
 * LogFeedBack overload later reads, so that value stays stale or unset until a call that fills it
 * has run.
 */
using System;
using System.Collections.Generic;
using IxroLia;
using UnityEngine;

namespace IxroLia
{
	public class SDKLogUtil
	{
		private static SDKLogUtil _instance;

		public SDKLogUtil()
		{
		}

		/// <summary>
		/// Lazily creates the shared instance on first call; there is no locking, so it assumes
		/// calls come from one thread.
		/// </summary>
		public static SDKLogUtil getInstance()
		{
			if (_instance == null)
			{
				_instance = new SDKLogUtil();
			}
			return _instance;
		}

		/// <summary>
		/// Each output starts as an empty string and is filled only from the parts of DBCache that
		/// exist, so callers always get non-null strings even before login.
		/// </summary>
		public static void GetUserInfo(out string userId, out string userLevel, out string userName)
		{
			userId = "";
			userLevel = "";
			userName = "";
			DBUser user = DBCache.Inst.user;
			if(user != null)
			{
				userId = user.UserId;
				// The id "-1" is passed through unchanged; any other id must parse as an int, or
				// int.Parse throws.
				if(!user.UserId.Equals("-1"))
				{
					// The reported id is the channel id from ConfChannel entry 1 joined with
					// startId plus the numeric user id. For example, startId 1000 and user id "25"
					// give num 1025, which is appended to the channel id string.
					int num = SDKData.Instance.startId + int.Parse(user.UserId);
					userId = ConfChannel.Get(1).channelId + num;
					DBCache.Inst.userMsg = userId;
				}
			}
			Bag bag = DBCache.Inst.bag;
			if(bag != null)
			{
				// Level comes from the Amount of the Level item and the name from the Data of the
				// UserName item, so both entries must be present in ItemAll whenever a bag exists.
				userLevel = bag.ItemAll[EItemType.Level].Amount.ToString();
				userName = bag.ItemAll[EItemType.UserName].Data.ToString();
			}
		}

		/// <summary>
		/// Maps the Unity runtime platform to the account platform enum on first read and caches it
		/// in platForm.
		/// </summary>
		public static PAccount.EPlatform PlatForm
		{
			get
			{
				// The result is cached only when it differs from UnknowPlatform, so unmatched
				// runtimes run the switch again on every read.
				if (platForm == PAccount.EPlatform.UnknowPlatform)
				{
					switch (Application.platform)
					{
					case RuntimePlatform.IPhonePlayer:
						// iOS devices are split by model name: a lower-cased, trimmed model that
						// starts with "ipad" counts as Ipad, and any other model counts as Iphone.
						if (SystemInfo.deviceModel.ToLower().Trim().StartsWith("ipad"))
						{
							platForm = PAccount.EPlatform.Ipad;
						}
						else
						{
							platForm = PAccount.EPlatform.Iphone;
						}
						break;
					case RuntimePlatform.Android:
						platForm = PAccount.EPlatform.AndroidPhone;
						break;
					case RuntimePlatform.WindowsEditor:
						platForm = PAccount.EPlatform.WindowsPc;
						break;
					case RuntimePlatform.WindowsPlayer:
						platForm = PAccount.EPlatform.PcWeb;
						break;
					default:
						platForm = PAccount.EPlatform.UnknowPlatform;
						break;
					}
				}
				return platForm;
			}
		}

		/// <summary>
		/// Log label for the platform, cached in platFormLog.
		/// </summary>
		public static EPlatformLog PlatFormLog
		{
			get
			{
				if (platFormLog == EPlatformLog.Unknow_Platform)
				{
					// Converts by numeric value, not by name, so the result depends on
					// PAccount.EPlatform using the same numbers as EPlatformLog; if the cast gives
					// 0 it is computed again on the next read.
					platFormLog = (EPlatformLog)PlatForm;
				}
				return platFormLog;
			}
		}

		public void LogLogin()
		{
			string userId;
			string userLevel;
			string userName;
			GetUserInfo(out userId, out userLevel, out userName);
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("Account_id", userId);
			dictionary.Add("Account_Level", userLevel);
			dictionary.Add("Account_Name", userName);
			dictionary.Add("Account_Type", SDKUtil.FormatAccount);
			dictionary.Add("Server_Id", SDKUtil.ServerId);
			dictionary.Add("Platform", PlatFormLog.ToString());
			dictionary.Add("PackageChannel", DeviceUtil.channel);
			dictionary.Add("client_version", SDKUtil.cliVersion);
			// Login, LoginOk and MoneyRemain send their enum name lower-cased, while the other
			// events send the enum name as written.
			PluginUser.getInstance().LogGameEvent(LogEventType.Login.ToString().ToLower(), dictionary);
		}

		/// <summary>
		/// Derives guild fields from the bag and then sends the login-ok event; without a bag both
		/// fields go out as empty strings.
		/// </summary>
		public void LogLoginSuccess()
		{
			string guildState = "";
			string guildId = "";
			Bag bag = DBCache.Inst.bag;
			if (bag != null)
			{
				guildId = bag.ItemAll[EItemType.UnionId].Data.ToString();
				// A guild id of "-1" means no guild, giving state "0"; any other id gives "1".
				guildState = ((guildId == "-1") ? "0" : "1");
				double itemCount = Bag.Inst.GetItemCount(EItemType.cunQianGuan) * 0.01;
			}
			LogLoginOK(guildState, guildId);
		}

		/// <summary>
		/// Sends the same fields as LogLogin plus guild_state and guild_id.
		/// </summary>
		private void LogLoginOK(string guildState, string guildId)
		{
			string userId;
			string userLevel;
			string userName;
			GetUserInfo(out userId, out userLevel, out userName);
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("Account_id", userId);
			dictionary.Add("Account_Level", userLevel);
			dictionary.Add("Account_Name", userName);
			dictionary.Add("Account_Type", SDKUtil.FormatAccount);
			dictionary.Add("Server_Id", SDKUtil.ServerId);
			dictionary.Add("Platform", PlatFormLog.ToString());
			dictionary.Add("PackageChannel", DeviceUtil.channel);
			dictionary.Add("client_version", SDKUtil.cliVersion);
			dictionary.Add("guild_state", guildState);
			dictionary.Add("guild_id", guildId);
			PluginUser.getInstance().LogGameEvent(LogEventType.LoginOk.ToString().ToLower(), dictionary);
		}

		/// <summary>
		/// Tutorial progress event; unlike most events it carries no client_version.
		/// </summary>
		public void LogGuide(string tutorialType, string level, string step)
		{
			string userId;
			string userLevel;
			string userName;
			GetUserInfo(out userId, out userLevel, out userName);
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("Account_id", userId);
			dictionary.Add("Account_Level", userLevel);
			dictionary.Add("Account_Name", userName);
			dictionary.Add("Account_Type", SDKUtil.FormatAccount);
			dictionary.Add("Server_Id", SDKUtil.ServerId);
			dictionary.Add("Platform", PlatFormLog.ToString());
			dictionary.Add("PackageChannel", DeviceUtil.channel);
			dictionary.Add("level", level);
			dictionary.Add("step", step);
			dictionary.Add("tutorialType", tutorialType);
			PluginUser.getInstance().LogGameEvent(LogEventType.Guide.ToString(), dictionary);
		}

		public void LogUserOperate(string type, int subType, string action)
		{
			string userId;
			string userLevel;
			string userName;
			GetUserInfo(out userId, out userLevel, out userName);
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("Account_id", userId);
			dictionary.Add("Account_Level", userLevel);
			dictionary.Add("Account_Name", userName);
			dictionary.Add("Account_Type", SDKUtil.FormatAccount);
			dictionary.Add("Server_Id", SDKUtil.ServerId);
			dictionary.Add("Platform", PlatFormLog.ToString());
			dictionary.Add("PackageChannel", DeviceUtil.channel);
			dictionary.Add("type", type);
			dictionary.Add("subType", subType.ToString());
			dictionary.Add("action", action);
			dictionary.Add("client_version", SDKUtil.cliVersion);
			PluginUser.getInstance().LogGameEvent(LogEventType.Operate.ToString(), dictionary);
		}

		/// <summary>
		/// The int activity id is sent as a string, and the constant Type value "5" is always
		/// included.
		/// </summary>
		public void LogActivityOperate(int activityName, string action, string reason, string subreason)
		{
			string userId;
			string userLevel;
			string userName;
			GetUserInfo(out userId, out userLevel, out userName);
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("Account_id", userId);
			dictionary.Add("Account_Level", userLevel);
			dictionary.Add("Account_Name", userName);
			dictionary.Add("Account_Type", SDKUtil.FormatAccount);
			dictionary.Add("Server_Id", SDKUtil.ServerId);
			dictionary.Add("Platform", PlatFormLog.ToString());
			dictionary.Add("PackageChannel", DeviceUtil.channel);
			dictionary.Add("activityName", activityName.ToString());
			dictionary.Add("action", action);
			dictionary.Add("reason", reason);
			dictionary.Add("subreason", subreason);
			dictionary.Add("Type", "5");
			PluginUser.getInstance().LogGameEvent(LogEventType.Activity.ToString(), dictionary);
		}

		public void LogPropGenerate(string account_id, string account_level, string itemTypeIndex)
		{
		}

		public void LogGuildInfo(string guildId, string actionState, string action_args="")
		{
		}

		public void LogItemFlow(string addorreduce, string changnum, string goodId, string goodsleft, string reason, string client_version)
		{
		}

		/// <summary>
		/// Uses the identity values passed in by the caller instead of calling GetUserInfo, so the
		/// caller decides which id format is reported.
		/// </summary>
		public void LogLevelUp(string userId, string userLevel, string userName)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("Account_id", userId);
			dictionary.Add("Account_Level", userLevel);
			dictionary.Add("Account_Name", userName);
			dictionary.Add("Account_Type", SDKUtil.FormatAccount);
			dictionary.Add("Server_Id", SDKUtil.ServerId);
			dictionary.Add("Platform", PlatFormLog.ToString());
			dictionary.Add("PackageChannel", DeviceUtil.channel);
			PluginUser.getInstance().LogGameEvent(LogEventType.LevelUp.ToString(), dictionary);
		}

		/// <summary>
		/// Sends ad type, subtype and state; a subtype left at its default goes out as an empty
		/// string.
		/// </summary>
		public void LogAdvertisement(string adIndex, string param, string adState, string rewards, string adSubType = "")
		{
			string userId;
			string userLevel;
			string userName;
			GetUserInfo(out userId, out userLevel, out userName);
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("Account_id", userId);
			dictionary.Add("Account_Level", userLevel);
			dictionary.Add("Account_Name", userName);
			dictionary.Add("Account_Type", SDKUtil.FormatAccount);
			dictionary.Add("Server_Id", SDKUtil.ServerId);
			dictionary.Add("Platform", PlatFormLog.ToString());
			dictionary.Add("PackageChannel", DeviceUtil.channel);
			dictionary.Add("Advertise_Type", adIndex);
			dictionary.Add("Advertise_SubType", adSubType);
			dictionary.Add("Advertise_Statu", adState);
			PluginUser.getInstance().LogGameEvent(LogEventType.Advertise.ToString(), dictionary);
		}

		/// <summary>
		/// The name and life fields carry the level and heart arguments, and the three build
		/// counters are always sent as "0".
		/// </summary>
		public void LogMissionBegin(string level, string heart, string statu, string enterType, string client_version, string account_id)
		{
			string userId;
			string userLevel;
			string userName;
			GetUserInfo(out userId, out userLevel, out userName);
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("Account_id", userId);
			dictionary.Add("Account_Level", userLevel);
			dictionary.Add("Account_Name", userName);
			dictionary.Add("Account_Type", SDKUtil.FormatAccount);
			dictionary.Add("Server_Id", SDKUtil.ServerId);
			dictionary.Add("Platform", PlatFormLog.ToString());
			dictionary.Add("PackageChannel", DeviceUtil.channel);
			dictionary.Add("name", level);
			dictionary.Add("life", heart);
			dictionary.Add("buildCount", "0");
			dictionary.Add("floorBuildCount", "0");
			dictionary.Add("allBuildCount", "0");
			dictionary.Add("statu", statu);
			dictionary.Add("enterType", enterType);
			PluginUser.getInstance().LogGameEvent(LogEventType.Mission.ToString(), dictionary);
			Logger.LogGreen(enterType);
		}

		/// <summary>
		/// Failed, retried and completed missions all use the Mission event name, so receivers can
		/// tell them apart only by the fields and statu values sent.
		/// </summary>
		public void LogMissionFailed(MissionFailedRecord record)
		{
			string userId;
			string userLevel;
			string userName;
			GetUserInfo(out userId, out userLevel, out userName);
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("Account_id", userId);
			dictionary.Add("Account_Level", userLevel);
			dictionary.Add("Account_Name", userName);
			dictionary.Add("Account_Type", SDKUtil.FormatAccount);
			dictionary.Add("Server_Id", SDKUtil.ServerId);
			dictionary.Add("Platform", PlatFormLog.ToString());
			dictionary.Add("PackageChannel", DeviceUtil.channel);
			dictionary.Add("leftGoal", record.leftGoal);
			dictionary.Add("allLeftGoal", record.allLeftGoal);
			dictionary.Add("name", record.level);
			dictionary.Add("statu", record.statu);
			dictionary.Add("start_time", record.start_time);
			dictionary.Add("end_time", record.end_time);
			dictionary.Add("addstatus_pay", record.addstatus_pay);
			dictionary.Add("life", record.leftLifeCount);
			dictionary.Add("leftInfiniteLifeTime", record.leftInfiniteLifeTime);
			dictionary.Add("enterType", record.enterType);
			PluginUser.getInstance().LogGameEvent(LogEventType.Mission.ToString(), dictionary);
		}

		public void LogMissionRetry(MissionRetryRecord record)
		{
			string userId;
			string userLevel;
			string userName;
			GetUserInfo(out userId, out userLevel, out userName);
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("Account_id", userId);
			dictionary.Add("Account_Level", userLevel);
			dictionary.Add("Account_Name", userName);
			dictionary.Add("Account_Type", SDKUtil.FormatAccount);
			dictionary.Add("Server_Id", SDKUtil.ServerId);
			dictionary.Add("Platform", PlatFormLog.ToString());
			dictionary.Add("PackageChannel", DeviceUtil.channel);
			dictionary.Add("start_time", record.start_time);
			dictionary.Add("name", record.level);
			dictionary.Add("statu", record.statu);
			dictionary.Add("life", record.leftLifeCount);
			dictionary.Add("leftInfiniteLifeTime", record.leftInfiniteLifeTime);
			dictionary.Add("end_time", record.end_time);
			dictionary.Add("enterType", record.enterType);
			PluginUser.getInstance().LogGameEvent(LogEventType.Mission.ToString(), dictionary);
		}

		public void LogMissionCompleted(MissionCompleteRecord record)
		{
			string userId;
			string userLevel;
			string userName;
			GetUserInfo(out userId, out userLevel, out userName);
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("Account_id", userId);
			dictionary.Add("Account_Level", userLevel);
			dictionary.Add("Account_Name", userName);
			dictionary.Add("Account_Type", SDKUtil.FormatAccount);
			dictionary.Add("Server_Id", SDKUtil.ServerId);
			dictionary.Add("Platform", PlatFormLog.ToString());
			dictionary.Add("PackageChannel", DeviceUtil.channel);
			dictionary.Add("start_time", record.start_time);
			dictionary.Add("name", record.level);
			dictionary.Add("statu", record.statu);
			dictionary.Add("end_time", record.end_time);
			dictionary.Add("addstatus_pay", record.addstatus_pay);
			dictionary.Add("allmove", record.allmove);
			dictionary.Add("goal", record.goal);
			dictionary.Add("realMove", record.realMove);
			dictionary.Add("star", record.star);
			dictionary.Add("score", record.score);
			dictionary.Add("leftMove", record.leftMove);
			dictionary.Add("enterType", record.enterType);
			PluginUser.getInstance().LogGameEvent(LogEventType.Mission.ToString(), dictionary);
			Logger.LogBlue(record.enterType);
		}

		/// <summary>
		/// Records a purchase; all values are sent as the caller formatted them.
		/// </summary>
		public void LogRecharge(string payTime, string pruductId, string orderId, string price, string diamondCount)
		{
			string userId;
			string userLevel;
			string userName;
			GetUserInfo(out userId, out userLevel, out userName);
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("Account_id", userId);
			dictionary.Add("Account_Level", userLevel);
			dictionary.Add("Account_Name", userName);
			dictionary.Add("Account_Type", SDKUtil.FormatAccount);
			dictionary.Add("Server_Id", SDKUtil.ServerId);
			dictionary.Add("Platform", PlatFormLog.ToString());
			dictionary.Add("PackageChannel", DeviceUtil.channel);
			dictionary.Add("payTime", payTime);
			dictionary.Add("productId", pruductId);
			dictionary.Add("orderId", orderId);
			dictionary.Add("price", price);
			dictionary.Add("diamondCount", diamondCount);
			PluginUser.getInstance().LogGameEvent(LogEventType.Recharge.ToString(), dictionary);
		}

		/// <summary>
		/// Sends only three lower-case keys without the shared block, and should_time is sent under
		/// the start_time key.
		/// </summary>
		public void LogTimeErr(string account_id, string now_time, string should_time)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("account_id", account_id);
			dictionary.Add("now_time", now_time);
			dictionary.Add("start_time", should_time);
			PluginUser.getInstance().LogGameEvent(LogEventType.TimeErr.ToString(), dictionary);
		}

		/// <summary>
		/// Sends the build id and star values as strings together with the constant Type value "4".
		/// </summary>
		public void LogStarCost(int buildId, int starType, int starCount, string client_version, string account_id)
		{
			string userId;
			string userLevel;
			string userName;
			GetUserInfo(out userId, out userLevel, out userName);
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("Account_id", userId);
			dictionary.Add("Account_Level", userLevel);
			dictionary.Add("Account_Name", userName);
			dictionary.Add("Account_Type", SDKUtil.FormatAccount);
			dictionary.Add("Server_Id", SDKUtil.ServerId);
			dictionary.Add("Platform", PlatFormLog.ToString());
			dictionary.Add("PackageChannel", DeviceUtil.channel);
			dictionary.Add("buildId", buildId.ToString());
			dictionary.Add("starType", starType.ToString());
			dictionary.Add("starCount", starCount.ToString());
			dictionary.Add("Type", "4");
			PluginUser.getInstance().LogGameEvent(LogEventType.StarCost.ToString(), dictionary);
		}

		/// <summary>
		/// Sends only the open or closed state, version and account id, without the shared block.
		/// </summary>
		public void LogFeedBack(bool boo, string client_version, string account_id)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("openOrClose", boo ? "Open" : "Close");
			dictionary.Add("client_version", client_version);
			dictionary.Add("account_id", account_id);
			PluginUser.getInstance().LogGameEvent(LogEventType.FeedBack.ToString(), dictionary);
		}

		/// <summary>
		/// Sends id, old and new name and diamond cost without the shared block.
		/// </summary>
		public void LogChangeName(int userid, string oldName, string NewName, int diamondCost)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("changename_id", userid.ToString());
			dictionary.Add("changename_oldname", oldName);
			dictionary.Add("chamgename_newname", NewName);
			dictionary.Add("changename_diamondcost", diamondCost.ToString());
			PluginUser.getInstance().LogGameEvent(LogEventType.ChangeName.ToString(), dictionary);
		}

		/// <summary>
		/// Takes the account id from DBCache.Inst.userMsg, so it reports whatever id was last
		/// stored there.
		/// </summary>
		public static void LogFeedBack(bool enter)
		{
			getInstance().LogFeedBack(enter, SDKUtil.cliVersion, DBCache.Inst.userMsg);
		}

		/// <summary>
		/// Cached log platform; Unknow_Platform means it has not been resolved yet.
		/// </summary>
		private static SDKLogUtil.EPlatformLog platFormLog = SDKLogUtil.EPlatformLog.Unknow_Platform;

		/// <summary>
		/// Reports a currency balance; subValue is empty unless a detail value is passed.
		/// </summary>
		public void LogMoneyRemain(string moneyType, string moneyValue, string detailYuEValue = "")
		{
			string userId;
			string userLevel;
			string userName;
			GetUserInfo(out userId, out userLevel, out userName);
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("Account_id", userId);
			dictionary.Add("Account_Level", userLevel);
			dictionary.Add("Account_Name", userName);
			dictionary.Add("Account_Type", SDKUtil.FormatAccount);
			dictionary.Add("Server_Id", SDKUtil.ServerId);
			dictionary.Add("Platform", PlatFormLog.ToString());
			dictionary.Add("PackageChannel", DeviceUtil.channel);
			dictionary.Add("client_version", SDKUtil.cliVersion);
			dictionary.Add("type", moneyType);
			dictionary.Add("value", moneyValue);
			dictionary.Add("subValue", detailYuEValue);
			PluginUser.getInstance().LogGameEvent(LogEventType.MoneyRemain.ToString().ToLower(), dictionary);
		}

		/// <summary>
		/// Cached runtime platform; UnknowPlatform means it has not been resolved yet.
		/// </summary>
		private static PAccount.EPlatform platForm = PAccount.EPlatform.UnknowPlatform;

		/// <summary>
		/// Field values are strings so the log methods can copy them straight into the event
		/// dictionary.
		/// </summary>
		public class MissionFailedRecord
		{
			public string start_time;

			public string leftGoal;

			public string allLeftGoal;

			public string level;

			public string statu;

			public string enterType;

			public string end_time;

			public string addstatus_pay;

			public string leftLifeCount;

			public string leftInfiniteLifeTime;

			public string client_version;

			public string account_id;
		}

		public class MissionRetryRecord
		{
			public string start_time;

			public string level;

			public string statu;

			public string enterType;

			public string leftLifeCount;

			public string leftInfiniteLifeTime;

			public string end_time;

			public string client_version;

			public string account_id;
		}

		public class MissionCompleteRecord
		{
			public string start_time;

			public string level;

			public string statu;

			public string enterType;

			public string end_time;

			public string addstatus_pay;

			public string allmove;

			public string goal;

			public string realMove;

			public string star;

			public string score;

			public string leftMove;

			public string client_version;

			public string account_id;
		}

		/// <summary>
		/// Log platform codes: 0 through 7 in declaration order, then PC_Web set to 10.
		/// </summary>
		public enum EPlatformLog
		{
			Unknow_Platform,

			Android_Phone,

			Android_Pad,

			IPhone,

			IPad,

			Windows_PC,

			Android_H5,

			IPhone_H5,

			PC_Web = 10
		}
	}
}
