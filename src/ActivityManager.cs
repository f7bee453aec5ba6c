/*
 * Central registry of activity data keyed by activity id. The lazily created singleton fills its
 * dictionary through ActivityRegister on first access. LoadData subscribes to the open-activity UI
 * event and batches load requests from activities that report IsOrignalShow, together with the
 * HongBao, ad-item and shop info requests, into one send. Refresh reads the network state once and
 * then, for each button, sets its visibility, reloads data flagged NeedReset, toggles the reward
 * effect and switches the label between countdown and name.
 */
using IxroLia;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace IxroLia
{
    /// <summary>
    /// These ids are compared with ActivityBtn.ActId and serve as the registry keys in
    /// ActivityRegister.
    /// </summary>
    public class ActivityConst
    {
        public const int STAR = 1;
        public const int CAKE_TOWER = 2;
        public const int ZJB_TASK = 3;
        public const int TURNTABLE = 4;
        public const int SIGN7 = 5;
        public const int BUFF = 6;
        public const int COLLECT_STARS = 7;
        public const int ACTIVITY_POP = 8;
        public const int STAR_BOXES = 9;
        public const int CHINESE_VALENTINE = 10;
        public const int FruitParty = 11;
        public const int TeamGiftBox = 12;
        public const int GuildBattle = 13;
        public const int WeekSign = 14;
        public const int AdHub = 15;
        public const int RegressionGift = 16;
        public const int Share = 17;
        public const int BUFF_LIFE = 18;
        public const int MonthCard = 19;
        public const int YiYuanGou = 20;
        public const int ChuXuGuan = 21;
        public const string STAR_NAME = "星星挑战";
        public const string CROWN_NAME = "步步糕升";
        public const string ZJB_TASK_NAME = "任务";
        public const string TURNTABLE_NAME = "幸运转盘";
        public const string SIGN7_NAME = "新手礼包";
        public const string BUFF_NAME = "BUFF";
        public const string COLLECT_STARS_NAME = "星星收集";
        public const string ACTIVITY_POP_NAME = "强弹图";
        public const string STAR_BOXES_NAME = "星星宝箱";
        public const string CHINESE_VALENTINE_NAME = "上上签";
        public const string FRUIT_PARTY_NAME = "水果派对";
        public const string TEAM_GIFTBOX_NAME = "公会礼盒";
        public const string GUILD_BATTLE_NAME = "公会大战";
        public const string WEEK_SIGN_NAME = "每日签到";
        public const string AD_HUB = "每日福利";
        public const string REGRESSION_GIFT_NAME = "回归礼盒";
        public const string SHARE_NAME = "楼层分享";
        public const string MONTH_CARD = "月卡";
        public const string BUFF_LIFE_NAME = "Buff体力";
    }

    public class ActivityManager
    {
        static ActivityManager instance;
        /// <summary>
        /// One data object per id; Dictionary.Add throws if the same id is registered twice.
        /// </summary>
        private Dictionary<int, IActivityNetData> id2DataDict = new Dictionary<int, IActivityNetData>();
        NetworkReachability netWorkState;
        bool beforePlayNetConnected; //玩关卡前是否联网
        public static ActivityManager Instance
        {
            get
            {

                if (instance == null)
                {
                    instance = new ActivityManager();
                    // Init runs right after construction, so callers of Instance see the
                    // registered activities.
                    instance.Init();
                }
                return instance;
            }
        }
        public bool Finish
        {
            get
            {
                return false;
            }
        }
        public void Init()
        {
            ActivityRegister.RegisteAll(AddDataToDict);
        }

        void AddDataToDict(int id, IActivityNetData data)
        {
            // A null data object is only logged, so its id stays unregistered and later indexer
            // lookups by that id throw.
            if (data != null)
                id2DataDict.Add(id, data);
            else
                Logger.LogError("注册活动失败 id : " + id);
        }

        public void LoadData()
        {
            // Subscribes OnOpenActivityUIEvent to UIEventDefine.OpenOneActivityUI before sending
            // the first data load.
            Singleton.Instance.AddClientHandler<int, Action>(UIEventDefine.OpenOneActivityUI, OnOpenActivityUIEvent);
            SendLoadDtataMsg();
        }

        public void SendLoadDtataMsg()
        {
            if (id2DataDict != null && id2DataDict.Count > 0)
            {
                var requestList = new List<ProtocolRequest>();
                foreach (var pair in id2DataDict)
                {
                    var id = pair.Key;
                    var data = pair.Value;

                    // Only activities whose IsOrignalShow is true are loaded here, and a null
                    // request from LoadData is skipped.
                    if (data.IsOrignalShow())
                    {
                        var request = data.LoadData();
                        if (request != null)
                            requestList.Add(request);
                    }
                }
                //鸿包活动信息
                requestList.Add(SingletonBase<HongBaoService>.Instance.HongBaoGetYuERequest());
                //看视频活动信息
                requestList.Add(SingletonBase<ADAddItemManager>.Instance.RequestADItemInfo());
                //商店信息
                requestList.Add(SingletonBase<ShopService>.Instance.GetShopInfoRequest());

                // All collected requests go out together in one Send call; an empty registry sends
                // nothing, not even the three service requests.
                if (requestList.Count > 0)  //init数据会通知UI来检查活动数据
                    MsgSender.Instance.Send(requestList, false);
            }
        }

        public void Refresh(ActivityBtn actBtn)
        {
            DoBeforeRefresh();
            Internal_Refresh(actBtn);
        }

        public void Refresh(params ActivityBtn[] actBtns)
        {
            DoBeforeRefresh();
            for (int i = 0; i < actBtns.Length; i++)
            {
                Internal_Refresh(actBtns[i]);
            }
        }

        void DoBeforeRefresh()
        {
            // Read once per Refresh call, so every button in a batch sees the same network state.
            netWorkState = NetworkState.GetNetState();
        }

        void Internal_Refresh(ActivityBtn actBtn)
        {
            var id = (int)actBtn.ActId;
            // Throws if the button's ActId was never registered.
            var data = id2DataDict[id];
            var btnEnable = data.IsDisplay();
            actBtn.ShowBtn(btnEnable);

            if (!btnEnable)  //没有按钮显示就不用刷新以下状态了
                return;

            // With no network only visibility is updated; the reset, reward effect and label keep
            // their previous state.
            if (!NetworkState.IsNetReachable(netWorkState))
                return;

            var needReset = data.NeedReset;
            // The reload request is sent now, but the rest of this refresh still uses the values
            // the data holds at this moment.
            if (needReset)
                MsgSender.Instance.Send(data.LoadData(), false);


            var hasReward = data.HasReward;
            actBtn.ShowEff(hasReward);

            var canShowCD = data.ShowCD;

            // The countdown appears only when ShowCD is set and CountDown is positive. For
            // example, when CountDown reaches 0 the label switches back to the name image.
            if (canShowCD && data.CountDown > 0)
            {
                var formatCd = UITool.FormatTimeLeft(data.CountDown, ":", true);
                actBtn.ChangeDes(false, formatCd); //活动显示cd则不显示文字
            }
            else
            {
                actBtn.ChangeDes(true, ""); //cd显示完之后则显示活动文字
            }
        }

        public void Click2ShowCd(int id)
        {
            var data = id2DataDict[id];
            // This class only ever sets ShowCD to true, and only for data whose CanShowCD allows
            // it.
            if (data.CanShowCD)
                data.ShowCD = true;
        }

        public T GetData<T>() where T : IActivityNetData
        {
            foreach (var pair in id2DataDict)
            {
                var data = pair.Value;
                // Returns the first match in dictionary enumeration; if two data objects are of
                // type T, the order does not say which one is returned.
                if (data is T)
                    return data as T;
            }
            return null;
        }

        /// <summary>
        /// Records reachability before a level starts; GetBeforePlayNetState returns this stored
        /// value, which is false until it is first set.
        /// </summary>
        public void SetBeforePlayNetState()
        {
            beforePlayNetConnected = NetworkState.IsNetReachable();
        }

        public bool GetBeforePlayNetState()
        {
            return beforePlayNetConnected;
        }

        /// <summary>
        /// Asks every registered data object to drop its cached data; the registrations themselves
        /// remain.
        /// </summary>
        public void ClearCache()
        {
            foreach (var pair in id2DataDict)
            {
                var data = pair.Value;
                data.ClearCacheData();
            }
        }

        /// <summary>
        /// SIGN7 opens UI 678 on the current stage and CAKE_TOWER jumps to the prepare panel. Any
        /// other id runs only closeCallback, so those two ids never call it.
        /// </summary>
        void OnOpenActivityUIEvent(int param, Action closeCallback)
        {
            switch (param)
            {
                case ActivityConst.SIGN7:
                    StageManager.getInstance().CurrentStage.UIManager.ShowUI(678, null, UICollection.EUIParentType.MainUI);
                    break;
                case ActivityConst.CAKE_TOWER:
                    PreparePlayPanel.OnJumpToShowPanel();
                    break;

                default:
                    if (closeCallback != null)
                        closeCallback();
                    break;
            }
        }
    }
}
