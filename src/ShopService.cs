/*
 * Singleton that keeps the shop's product list and drives purchases between the game server and
 * the payment plugin. GetShopInfo asks the server for shop data, and OnGetShopInfo builds the
 * cached ShopItemData list once, applies bought counts and keeps the active Bottle item at the
 * head. A purchase runs in this order: PreparePay, the plugin's OnPreparePaySuccees, a server buy
 * request, the plugin Pay call, OnPayFinish, and finally OnChargSuccess or OnPayFail. Two
 * countdowns ticked in FrameUpdate end a wait when no reply comes, and UI refreshes go out as
 * Singleton events.
 */
using Google.Protobuf.Collections;
using System;
using System.Collections.Generic;
using PShop;
using UnityEngine;

namespace IxroLia
{
    public class ShopService : SingletonBase<ShopService>, IUpdateListener, IDisposeData {
        /// <summary>
        /// Holds every on-sale product, so a product id coming back from the plugin can be turned
        /// into its ShopObj.
        /// </summary>
        private Dictionary<string, ShopObj> confDic = new Dictionary<string, ShopObj>();    //productId
        /// <summary>
        /// Bottle tiers; a purchase looks up Stars + 1 to find the next tier.
        /// </summary>
        private Dictionary<int, ShopObj> bottleDic = new Dictionary<int, ShopObj>();        //stars
        public bool haveServerData;
        /// <summary>
        /// Both timers count down in seconds in FrameUpdate; a value of zero or below means no wait
        /// is running.
        /// </summary>
        private float waitChargeTime = 0;
        private float waitResponseTime = 0;
        /// <summary>
        /// Set when a buy request is sent. OnShopBuyResponse ignores any reply that arrives while
        /// this is false, such as after the 5 second timeout.
        /// </summary>
        private bool waitResponse = false;
        private List<ShopItemData> itemList;
        public ShopYueKaData yueKaData;
        private ShopItemData yiYuanData;

        /// <summary>
        /// Subscribes to frame updates and pause events; DisposeData removes both subscriptions.
        /// </summary>
        public ShopService ():base() {
            GameFrame.Instance().AddUpdateListener(this);
            GameEventManager.Instance.RegitsterEvent(GameEvent.ApplicationPause, OnApplicationPause);
        }

        /// <summary>
        /// Setting itemList to null lets the next GetShopDataList call that carries server data
        /// rebuild the list and both dictionaries from scratch.
        /// </summary>
        public void Clear() {
            haveServerData = false;
            confDic.Clear();
            bottleDic.Clear();
            if (itemList != null) {
                itemList.Clear();
            }
            itemList = null;
            yueKaData = null;
            yiYuanData = null;
        }

        public void OpenShopPanel() {
            // The panel opens only when the network is reachable and a shop reply has succeeded
            // since the last GetShopInfo; otherwise a tip is shown instead.
            if (!NetworkState.IsNetReachable() || haveServerData == false) {
                SimpleTipPanel.Show(PackagedErrorCode.LOGIN_BAD_SERVER_toString());
                return;
            }
            StageManager.getInstance().CurrentStage.UIManager.ShowUI((int)UIConst.StagePanelId.ShopPanel,null,UICollection.EUIParentType.MainUI);
        }

        /// <summary>
        /// Hides the waiting panel in the two gameplay stages on any pause event, whatever the
        /// isPause value.
        /// </summary>
        private void OnApplicationPause(int isPause) {
            SubStage stage = StageManager.getInstance().CurrentStage;
            if (stage.stageId == StageManager.GAMEPLAY || stage.stageId == StageManager.LEVEL2_STAGE) {
                UIConst.ShowWaitingADPanel(false);
            }
        }
       
        public void DisposeData() {
            GameFrame.Instance().RemoveUpdateListener(this);
            GameEventManager.Instance.UnRegisterEvent(GameEvent.ApplicationPause, OnApplicationPause);
        }

        /// <summary>
        /// After 10 seconds the charge timer turns a missing charge result into OnPayFail. After 5
        /// seconds the response timer only drops the wait flag and the waiting panel.
        /// </summary>
        public void FrameUpdate(float deltaTime) {
            if (waitChargeTime > 0) {
                waitChargeTime -= deltaTime;
                if (waitChargeTime <= 0) {
                    OnPayFail(PackagedLanguage.GetServerDataError_toString());
                }
            }
            if (waitResponseTime > 0) {
                waitResponseTime -= deltaTime;
                if (waitResponseTime <= 0) {
                    waitResponse = false;
                    UIConst.ShowWaitingADPanel(false);
                }
            }
        }

        /// <summary>
        /// Setting the timer to -1 ends the charge wait; the heartbeat interval is then restored
        /// and the waiting panel hidden.
        /// </summary>
        public void OnPayFail(string msg) {
            Debug.Log("ShopService.OnPayFail()");
            waitChargeTime = -1;
            HeartPing.Instance.ResetPingInterval();
            UIConst.ShowWaitingADPanel(false);
            // Only the first comma-separated field is compared. When it is "3003", the failure
            // ends quietly with no dialog.
            string[] strs = msg.Split(new char[]{','});
            if (strs[0] == "3003") {
                return;
            }
            BoxTipPanel boxTipPanel = null;
            int stageId = StageManager.getInstance().CurrentStage.stageId;
            // The failure dialog is shown only in LEVEL2_STAGE (under MainUI) or GAMEPLAY (under
            // UIShare); in any other stage nothing is shown.
            if (stageId == StageManager.LEVEL2_STAGE) {
                boxTipPanel = StageManager.getInstance().CurrentStage.UIManager.ShowUI((int)UIConst.StagePanelId.BoxTipPanel,null,UICollection.EUIParentType.MainUI) as BoxTipPanel;
            } else if (stageId == StageManager.GAMEPLAY) {
                boxTipPanel = StageManager.getInstance().CurrentStage.UIManager.ShowUI((int)UIConst.StagePanelId.BoxTipPanel,null,UICollection.EUIParentType.UIShare) as BoxTipPanel;
            }
            if (boxTipPanel != null) {
                boxTipPanel.Refresh( BoxTipPanel.EBoxTipType.OneBtn, PackagedLanguage.pay_fail_toString(),null,null);
            }
        }

        /// <summary>
        /// Starts the 10 second wait for the server's charge order and switches the heartbeat to
        /// one-second pings until OnChargSuccess or OnPayFail resets it.
        /// </summary>
        public void OnPayFinish(string msg) {
            Debug.Log("ShopService.OnPaySuccess()");
            waitChargeTime = 10;
            UIConst.ShowWaitingADPanel(true);
            HeartPing.Instance.ChangePingInterval(1f);
        }
        
        /// <summary>
        /// Only the reply "1" starts syncing unfinished orders; any other reply does nothing.
        /// </summary>
        public void OnSyncIncompleteOrders(string msg) {
            if (msg.Equals("1")) {
                UIConst.ShowWaitingADPanel(true);
                PluginUser.getInstance().SyncIncompleteOrders();
            }
        }

        /// <summary>
        /// Maps the prepared product id back to its ShopObj and sends the server buy request for
        /// it.
        /// </summary>
        public void OnPreparePaySuccees(string productId) {
            ShopBuyRequestByProductId(productId);
        }

        /// <summary>
        /// Cancels the response wait, so a late buy response is ignored.
        /// </summary>
        public void OnPreparePayFail(string msg) {
            Debug.Log("ShopService.OnPreparePayFail()");
            UIConst.ShowWaitingADPanel(false);
            waitResponseTime = 0;
            waitResponse = false;
        }

        private ShopObj GetBottleTT(int index) {
            if (bottleDic.ContainsKey(index)) {
                return bottleDic[index];
            }
            Debug.Log(" GetBottleTT() => can`t have this index : " + index);
            return null;
        }

        /// <summary>
        /// Builds the list only on a call that passes a non-empty shopObjs while itemList is null.
        /// Every other call returns the cached list, or null if none has been built yet.
        /// </summary>
        public List<ShopItemData> GetShopDataList(RepeatedField<ShopObj> shopObjs = null) {
            if (itemList == null && shopObjs != null && shopObjs.Count > 0) {
                itemList = new List<ShopItemData>();
                // The entry is created with no template and is always the first item added; its tt
                // is filled from the CloudService products below.
                yueKaData = new ShopYueKaData(null);
                itemList.Add(yueKaData);
                for (int i = 0; i < shopObjs.Count; i ++) {
                    ShopObj tt = shopObjs[i];
                    // Products with OnSell 0 or below are skipped entirely: they can't be found by
                    // product id and are not listed.
                    if (tt.OnSell > 0) {
                        if (!confDic.ContainsKey(tt.ProductId)) {
                            confDic.Add(tt.ProductId, tt);
                        } else {
                            Debug.LogError("Shop Data have same productId !!!!!! id : " + tt.Id);
                        }
                        // Branch order matters here. Any type numerically below Bottle with
                        // ShowType above 0 becomes a plain item, so the later branches only see
                        // other types or hidden ones. Bottle tiers are not listed; OnGetShopInfo
                        // inserts the active one.
                        if (tt.Type < (int)ShopItemType.Bottle && tt.ShowType > 0) {
                            itemList.Add(new ShopItemData(tt));
                        } else if (tt.Type == (int)ShopItemType.Bottle ) {
                            if (!bottleDic.ContainsKey(tt.Stars)) {
                                bottleDic.Add(tt.Stars, tt);
                            } else {
                                Debug.LogError("Shop Data have same stars !!!!!! id : " + tt.Id);
                            }
                        } else if (tt.Type == (int)ShopItemType.CloudService) {
                            // A CloudService product with a purchase limit becomes the starting
                            // template; one without a limit is kept as normalTT for use after the
                            // first purchase.
                            if (tt.LimitTimes > 0) {
                                yueKaData.SetDefaultTT(tt);
                            } else {
                                yueKaData.normalTT = tt;
                            }
                        } else if (tt.Type == (int)ShopItemType.OneRMB && yiYuanData == null) {
                            yiYuanData = new ShopItemData(tt);
                            itemList.Add(yiYuanData);
                        }
                    }
                }
                itemList.Sort((a, b) => {
                    return a.tt.ShowOrder < b.tt.ShowOrder ? -1 : 1;
                });
            }
            return itemList;
        }

        /// <summary>
        /// Returns early when NetWorkOffline reports offline. Otherwise it shows the waiting panel,
        /// which OnPreparePayFail or later steps hide.
        /// </summary>
        public void PreparePay(ShopObj tt) {
            if (NetWorkOffline()) {
                return;
            }
            UIConst.ShowWaitingADPanel(true);
            PluginUser.getInstance().PreparePay(tt.ProductId, tt.Price);
        }

        public void ShopBuyRequestByProductId(string pruductId) {
            ShopObj tt = null;
            if (confDic.TryGetValue(pruductId, out tt )) {
                ShopBuyRequest(tt);
            } else {
                Debug.LogError("ShopBuyRequestByProductId()=> Don`t have this product !!! productId:" + pruductId );
            }
        }

        private void ShopBuyRequest(ShopObj tt) {
            if (NetWorkOffline()) {
                return;
            }
            Debug.Log("ShopBuyRequest()");
            ShopBuyRequest request = new ShopBuyRequest(OnShopBuyResponse);
            var message = (CTS_ShopBuy_MSG)request.baseMessage.MessageData;
            message.ShopId = tt.Id;
            // The charge address is the saved server address with "/game" replaced by "/charge".
            string url = PlayerPrefs.GetString("LoginedServer").Replace("/game", "/charge");
            message.Url = url;
            Debug.Log("ShopBuyRequest : " + message.Url);
            MsgSender.Instance.Send(request);
            // Opens the 5 second window in which OnShopBuyResponse accepts a reply.
            waitResponseTime = 5f;
            waitResponse = true;
        }

        public void OnShopBuyResponse (STC_ShopBuy_MSG msg) {
            Debug.Log("OnShopBuyResponse => ErrorCode:" + msg.Result + " waitResponseTime:" + waitResponseTime + " waitResponse:" + waitResponse);
            if (!waitResponse) {
                return;
            }
            waitResponseTime = 0;
            // On success, the reply's server fields, the product and the local user level are
            // passed to the plugin's Pay call. Any error code is turned into its client text and
            // handled as a payment failure.
            if (msg.Result == 0) {
                ShopObj tt = msg.ShopObj;
                string level = "";
                string name = "";
                string serverId = "";
                SDKLogUtil.GetUserInfo(out level, out name, out serverId);
                PluginUser.getInstance().Pay(msg.Extension,tt.Price, tt.ProductId, tt.Name, tt.Desc,level,msg.Level,msg.Name,msg.ServerId,msg.ServerName,"", 0, msg.Address, msg.CurrencyType, msg.Ip, "", msg.Sign);
            } else {
                OnPayFail(ConfErrorCode.Get(msg.Result).clientStr);
            }
        }

        /// <summary>
        /// Handles the server's charge order: it ends the charge wait, logs the recharge, updates
        /// the bought item and shows the rewards. Only the first order detail is used.
        /// </summary>
        public void OnChargSuccess(STC_ChargeOrder_MSG msg) {
            UIConst.ShowWaitingADPanel(false);
            HeartPing.Instance.ResetPingInterval();
            waitChargeTime = -1;
            Debug.Log("OnChargSuccess => ShopId:" + msg.OrderDetail[0].ShopId);
            ShopObj tt = msg.OrderDetail[0].ShopObj;
            int realPayDia = 0;
            // The logged amount is Diamond plus the counts of reward entries with item id 10. For
            // example, Diamond 60 with ItemIds [10, 3] and ItemCounts [6, 1] gives 66.
            realPayDia += tt.Diamond;
            for (int j = 0; j < tt.ItemIds.Count; j ++) {
                if (tt.ItemIds[j] == 10) {
                    realPayDia += tt.ItemCounts[j];
                }
            }
            SDKLogUtil.getInstance().LogRecharge(msg.OrderDetail[0].Time.ToString(), tt.ProductId, msg.OrderDetail[0].OrderId, tt.Price.ToString(), realPayDia.ToString());
            // Searches from the end of the list; the break means at most one entry is changed.
            for (int i = GetShopDataList().Count - 1; i > -1; i--) {
                ShopItemData itemData = GetShopDataList()[i];
                if (itemData.tt.Id == msg.OrderDetail[0].ShopId) {
                    itemData.boughtTimes ++;
                    // A bought Bottle tier is replaced by the tier with one more star. When no
                    // such tier exists, the entry leaves the list and the bottle panel is closed.
                    if (itemData.tt.Type == (int)ShopItemType.Bottle) {
                        ShopObj new_tt = GetBottleTT(itemData.tt.Stars + 1);
                        if (new_tt != null) {
                            itemData.ChangeTT(new_tt);
                            itemData.Clear();
                            Singleton.Instance.TriggerHandler(UIEventDefine.RefreshShopBottleBtn);
                            Singleton.Instance.TriggerHandler(UIEventDefine.RefreshShopItem, itemData.tt.Id);
                        } else {
                            itemData.Clear();
                            GetShopDataList().Remove(itemData);
                            Singleton.Instance.TriggerHandler(UIEventDefine.RefreshShopBottleBtn);
                            Singleton.Instance.TriggerHandler(UIEventDefine.RefreshShopItem, itemData.tt.Id);
                            StageManager.getInstance().GetCurrentStage().UIManager.HideUI((int)UIConst.StagePanelId.ShopBottlePanel,UICollection.EUIParentType.UICanvas);
                        }
                    } else {
                        // Other items only count the purchase. Then the CloudService entry may
                        // switch to normalTT, or the YiYuan button is refreshed.
                        if (itemData.tt.Type == (int)ShopItemType.CloudService) {
                            yueKaData.SelectTT();
                        } 
                        else if (itemData.tt.Type == (int)ShopItemType.OneRMB) {
                            CheckYiYuanState();
                        }
                        Singleton.Instance.TriggerHandler(UIEventDefine.RefreshShopItem, itemData.tt.Id);
                    }
                    break;
                }
            }

            RewardEffect(msg);
        }

        private void RewardEffect(STC_ChargeOrder_MSG msg) {
            OpenRewardPanel.ShowOpenRewardPanel(msg.OrderDetail[0].AwardItem, "PayAward");
        }

        /// <summary>
        /// Returns false without sending when the network is unreachable. Otherwise it clears
        /// haveServerData until OnGetShopInfo succeeds, so OpenShopPanel refuses to open in the
        /// meantime.
        /// </summary>
        public bool GetShopInfo(bool showWaiting) {
            if (!NetworkState.IsNetReachable()) {
                if (showWaiting) {
                    SimpleTipPanel.Show(PackagedLanguage.GeneralTips_01_toString());
                }
                return false;
            }
            UIConst.ShowWaitingADPanel(showWaiting);
            haveServerData = false;
            Debug.Log("GetShopInfo()");
            MsgSender.Instance.Send(GetShopInfoRequest());
            return true;
        }

        public OpenShopPanelRequest GetShopInfoRequest() {
            OpenShopPanelRequest request = new OpenShopPanelRequest(OnGetShopInfo);
            var message = (CTS_OpenShopPanel_MSG)request.baseMessage.MessageData;
            message.NotNull = 1;
            return request;
        }
        /// <summary>
        /// The waiting panel is hidden for any result, but state changes only on result 0.
        /// </summary>
        public void OnGetShopInfo(STC_OpenShopPanel_MSG msg) {
            UIConst.ShowWaitingADPanel(false);
            Debug.Log("OnGetShopInfo => ErrorCode:" + msg.Result);
            if (msg.Result == 0) {
                haveServerData = true;
                // Maps shop id to bought count. Limit entries are added first, and a FirstPayIds
                // entry adds count 1 only when Limit has no entry for that id. For example, Limit
                // {5: 2} with FirstPayIds [5, 8] gives {5: 2, 8: 1}. A ShopId repeated inside
                // Limit makes Dictionary.Add throw.
                Dictionary<int, int> timeDic = new Dictionary<int, int>();
                int len = msg.Limit.Count;
                if (len > 0) {
                    for (int i = 0; i < len; i ++) {
                        timeDic.Add(msg.Limit[i].ShopId, msg.Limit[i].Times);
                    }
                }
                len = msg.FirstPayIds.Count;
                if (len > 0) {
                    for (int i = 0; i < len; i ++) {
                        if (!timeDic.ContainsKey(msg.FirstPayIds[i])) {
                            timeDic.Add(msg.FirstPayIds[i], 1);
                        }
                    }
                }
                if (timeDic.Count > 0) {
                    ShopItemData itemData;
                    // On the first reply this call builds the list from msg.ShopObj. Counts are
                    // applied, and the CloudService template is re-selected, only when timeDic has
                    // entries.
                    for (int i = GetShopDataList(msg.ShopObj).Count - 1; i > -1; i --) {
                        itemData = GetShopDataList()[i];
                        if (timeDic.ContainsKey(itemData.tt.Id)) {
                            itemData.boughtTimes = timeDic[itemData.tt.Id];
                        }
                    }
                    yueKaData.SelectTT();
                }
                if (msg.ShopObj.Count > 0) {
                    ShopItemData itemData = GetShopDataList(msg.ShopObj)[0];
                    // A jar index above 0 that exists in config and in the shop jars means the
                    // player has an active jar, so it is inserted or updated at the head.
                    if (msg.ChuXuGuanIndex > 0 && ConfStarJam.Get(msg.ChuXuGuanIndex) != null && GetBottleTT(msg.ChuXuGuanIndex) != null) {
                        // If the head is not yet a Bottle entry, a new one is inserted in front;
                        // otherwise the existing entry switches to the tier named by
                        // ChuXuGuanIndex.
                        if (itemData.tt.Type != (int)ShopItemType.Bottle) {
                            itemData = new ShopItemData(GetBottleTT(msg.ChuXuGuanIndex));
                            GetShopDataList(msg.ShopObj).Insert(0, itemData);
                        } else {
                            itemData.ChangeTT(GetBottleTT(msg.ChuXuGuanIndex));
                        }
                        // In both cases the server's Timestamp and Star are copied onto the Bottle
                        // entry.
                        itemData.timeStamp = msg.Timestamp;
                        itemData.star = msg.Star;
                        Singleton.Instance.TriggerHandler(UIEventDefine.RefreshShopBottleBtn);
                    } else {
                        // Without an active jar, a Bottle entry left at the head from an earlier
                        // reply is removed and its entry refreshed.
                        if (itemData.tt.Type == (int)ShopItemType.Bottle) {
                            GetShopDataList(msg.ShopObj).RemoveAt(0);
                            Singleton.Instance.TriggerHandler(UIEventDefine.RefreshShopItem, itemData.tt.Id);
                        }
                        Singleton.Instance.TriggerHandler(UIEventDefine.RefreshShopBottleBtn);
                    }
                }
                CheckYiYuanState();
            }
        }

        /// <summary>
        /// Returns the head item only when server data is present and that item is a Bottle;
        /// otherwise it returns null.
        /// </summary>
        public ShopItemData ShopBottleData() {
            if (haveServerData && GetShopDataList() != null && GetShopDataList().Count > 0 &&
                GetShopDataList()[0].tt.Type == (int)ShopItemType.Bottle) {
                return GetShopDataList()[0];
            }
            return null;
        }

        /// <summary>
        /// Opens the bottle panel at once when data is loaded. Otherwise it only requests shop info
        /// with the waiting panel shown.
        /// </summary>
        public void OpenShopPanelCheck() {
            if (haveServerData) {
                StageManager.getInstance().GetCurrentStage().UIManager.ShowUI((int)UIConst.StagePanelId.ShopBottlePanel,null,UICollection.EUIParentType.MainUI);
            } else {
                GetShopInfo(true);
            }
        }

        public ShopItemData YiYuanData() {
            return yiYuanData;
        }

        public void CheckYiYuanState() {
            Singleton.Instance.TriggerHandler(UIEventDefine.RefreshYiYuanBtn);
        }
    }
}
