/*
 * Applies account data from the login reply to local storage, and holds small parsing helpers. On
 * login, AppyServerData takes one of two paths. On an account switch or a login from another
 * device, it clears local logs and overwrites bag items, tutorial progress, stage stars and
 * diamonds from the reply. Otherwise it only sets the sender's RefreshData flag. Both paths then
 * pass the server's highest action sequence to the log manager. The SynServer methods are public
 * so the full-data resync panel can run the same overwrite, and RegMsg registers a request type
 * and a reply type with the network system.
 */
using GEngine.Net;
using PAccount;
using P;
using System;
using Google.Protobuf;
using Google.Protobuf.Collections;
namespace IxroLia
{
    public class Support
    {
        /// <summary>
        /// A null reply returns before anything is touched, including the sequence number. On the
        /// switch path, logs are cleared before the overwrite, so later uploads start from the
        /// server's state rather than local history.
        /// </summary>
        public static void AppyServerData(STC_AccountLogin_MSG replyMsg, BackReason backReason)
        {
            if (replyMsg == null) return;

            if(backReason == BackReason.SwitchAccount || (!replyMsg.SameDevice))
            {
                UnityEngine.Debug.LogError("AppyServerData  &&   SwitchAccount");
                //切换账号   删除本地的 （  背包   金币  钻石   体力  等） 1010
                DBGameLogManager.Instance.ForceClear();
                SynServerData(replyMsg);
            }
            else
            {
                //切换账号通过SynAll获取全款数据，因为RefreshData为true会执行DoResendRequestImmediate进而导致SaveData就不执行，current达不到本次登陆最终的状态，导致下次登陆出现很多数据不校验
                SingletonBase<NetSender>.Instance.RefreshData = true;
                UnityEngine.Debug.LogError("AppyServerData  &&   RefreshData");
            }


            // Runs after either branch, so the log manager's sequence matches MaxActionSeq even
            // when local data was kept.
            DBGameLogManager.Instance.OnServerSeq(replyMsg.MaxActionSeq);
        }

        private static void SynServerData(STC_AccountLogin_MSG replyMsg)
        {
            UnityEngine.Debug.LogError("AppyServerData  &&   SynServerData");
            // Order matters: items go first because that call clears the bag. Tutorial and level
            // values are then written into the same bag, then diamonds, and the deferred write
            // list is saved last.
            SynServerItems(replyMsg.BagItems);    //背包
            SynServerTutorial(replyMsg.YinDao);
            SysnServerLevelData(replyMsg.StageInfo); //关卡

            UnityEngine.Debug.LogError("AppyServerData  &&   SynDiamond  " + (int)(replyMsg.Diamond));
            Bag.Inst.SetItemData(EItemType.FakeDiamond, (int)(replyMsg.Diamond), true);
            // The deferred rows are written now; flushed later they would undo newer saves (a won level).
            Bag.Inst.SaveWaitListNow();
        }

        /// <summary>
        /// A null or empty list returns before any clearing, so the local bag and limited items
        /// survive an empty server reply. Otherwise both stores are emptied and every listed item
        /// is rewritten.
        /// </summary>
        public static void SynServerItems(RepeatedField<PDef.DItem> items)
        {
            if (items == null || items.Count == 0)
                return;
            UnityEngine.Debug.LogError("AppyServerData  &&   SynServerItems");
            Bag.Inst.ClearBagItem();
            DBLimitItemMgr.Instance.ForceClear();

            foreach (var item in items)
            {
                var type = item.Pid;
                switch (type)
                {
                    // Life carries two values: ItemNum goes through the call whose last argument
                    // is false, and Data through the call whose last argument is true.
                    case (int)EItemType.Life:
                        UnityEngine.Debug.LogError("AppyServerData  &&   SynServerLife: " + item.ItemNum + "  " + item.Data);
                        Bag.Inst.SetItemData((EItemType)item.Pid, item.ItemNum, true, false);
                        Bag.Inst.SetItemData((EItemType)item.Pid, item.Data, true, true);
                        break;
                    case (int)EItemType.CD_InfiniteLife:
                        UnityEngine.Debug.LogError("AppyServerData  &&   SynServer CD_InfiniteLife " + item.Data);
                        Bag.Inst.SetItemData((EItemType)item.Pid, item.Data, true, true);//服务器数据甚至与客户端当前无限体力剩余时间所以不需要矫正直接赋值
                        break;
                    default:
                        // Items that RealBagUtil classes as limited are stored as whole records in
                        // the limited-item store instead of as a bag count.
                        if (RealBagUtil.IsLimitItem(type))
                        {
                            DBLimitItemMgr.Instance.AddData2DB(item, "", false);
                        }
                        else
                        {
                            Bag.Inst.SetItemData((EItemType)item.Pid, item.ItemNum, true, false);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// The first element sets TutorialOnceLevel and the second sets
        /// TutorialSendInfiniteLifeCount. A null or empty list leaves both unchanged.
        /// </summary>
        public static void SynServerTutorial(RepeatedField<int> serverTutorialData)
        {
            if (serverTutorialData == null || serverTutorialData.Count == 0)
                return;
            Bag.Inst.SetItemData(EItemType.TutorialOnceLevel, serverTutorialData[0], true, false);
            Bag.Inst.SetItemData(EItemType.TutorialSendInfiniteLifeCount, serverTutorialData[1], true, false);
        }

        /// <summary>
        /// The current level is written first. All stored star rows are then deleted before the
        /// totals and the one- and two-star stage lists are written, so no stage from earlier data
        /// remains.
        /// </summary>
        public static void SysnServerLevelData(StageInfo stageInfos)
        {
            if (stageInfos == null)
                return;
            Bag.Inst.SetItemData(EItemType.Level, stageInfos.CurrentLevel, true, false);
            DBStageStar.Inst.DeleteAllData();
            DBStageStar.Inst.SynStarData(stageInfos.TotalHuangStar, stageInfos.TotalZiStar, stageInfos.TotalCostHuangStar, stageInfos.TotalCostZiStar);
            DBStageStar.Inst.SynLevelData(stageInfos.CurrentLevel, stageInfos.OneStarStage, stageInfos.TwoStarStage);
        }

        /// <summary>
        /// For example, RegMsg&lt;A, B&gt;(X, Y) lets messages of type A be created under X and
        /// replies under Y be deserialized as B.
        /// </summary>
        public static void RegMsg<CtsMsg, StcMsg>(Id CtsMsgId, Id StcMsgId) where CtsMsg : IMessage where StcMsg : IMessage
        {
            RegCtsMsg<CtsMsg>(CtsMsgId);
            RegStcMsg<StcMsg>(StcMsgId);
        }
        public static void RegCtsMsg<CtsMsg>(Id CtsMsgId) where CtsMsg : IMessage
        {
            NetworkSystem.Instance.RegClientMessageByIL((int)CtsMsgId, GameNetwork.CreatingDataTest<CtsMsg>);
        }
        public static void RegStcMsg<StcMsg>(Id StcMsgId) where StcMsg : IMessage
        {
            NetworkSystem.Instance.RegServerMessageByIL((int)StcMsgId, GameNetwork.DeserializeData<StcMsg>);
        }

        /// <summary>
        /// 转换成int数组 服务器返回的
        /// </summary>
        /// <returns>The str to array int.</returns>
        /// <param name="str">String.</param>
        public static int[] ArrayStrToInt(string str)
        {
            // Null or "" yields an empty array rather than null.
            if (IsEmpty(str))
                return new int[] { };

            int[] newArray = null;
            // Splits on commas only, and each piece goes through IntValue. So "3,,x,7" gives {3,
            // 0, 0, 7}, because empty and non-numeric pieces become 0.
            string[] strs = str.Split(new char[] { ',' });

            newArray = new int[strs.Length];
            for (int i = 0; i < strs.Length; i++)	//copies one string array into another
                newArray[i] = IntValue(strs[i]);
            return newArray;
        }

        /// <summary>
        /// Returns 0 when parsing fails, so a real zero and unreadable input look the same;
        /// LongValue and FloatValue behave the same way.
        /// </summary>
        public static int IntValue(string value)
        {
            int result;
            if (int.TryParse(value, out result))
                return result;
            return 0;
        }

        public static long LongValue(string value)
        {
            long result;
            if (long.TryParse(value, out result))
                return result;
            return 0;
        }

        /// <summary>
        /// Parsing follows the current culture's number format; text that format can't read yields
        /// 0.
        /// </summary>
        public static float FloatValue(string value)
        {
            float result;
            if (float.TryParse(value, out result))
                return result;
            return 0;
        }

        /// <summary>
        /// Only the exact lowercase "true" gives true; "True", "1" and null all give false.
        /// </summary>
        public static bool BooleanValue(string value)
        {
            if ("true".Equals(value) && value != null)
            {
                return true;
            }
            return false;
        }

        public static bool IsNotEmpty(string str)
        {
            return !IsEmpty(str);
        }

        /// <summary>
        /// 空值检查
        /// </summary>
        /// <returns><c>true</c>, if empty was ised, <c>false</c> otherwise.</returns>
        /// <param name="str">String.</param>
        public static bool IsEmpty(string str)
        {
            if (str == null || str.Length == 0)
                return true;
            else
                return false;
        }
    }
}
