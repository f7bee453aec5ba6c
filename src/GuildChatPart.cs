/*
 * Drives the guild chat panel: socket replies and broadcasts go to handlers that build, update or
 * remove chat rows, and the panel also runs the ask-for-lives button and its cooldown. Rows are
 * ChatMemberRecord objects kept in display order in recordList. Rows taken off screen go into pool
 * and are reused before any new prefab is instantiated. contentHeight tracks the summed row
 * heights plus spacing and drives the scroll content's size and position, which is never set below
 * a fixed minimum. OnInit must run first, since it finds the UI parts and registers the listeners;
 * RemoveEvent drops the input, socket and LiveGet listeners.
 */
using System;
using System.Collections.Generic;
using PUnion;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class GuildChatPart : UIComponent.GameUIComponent
    {
        private Button askLiveBtn;
        private RectTransform askLiveRect;
        private GameObject redPoint;
        private Image askHeart;
        private Text askDes;
        private Text askCd;
        private static Color32 greenOutline = new Color32(0x1D, 0x74, 0x0C, 0xFF);
        private static Color32 greyOutline = new Color32(0x5C, 0x5C, 0x5C, 0xFF);
        private static Vector3 askUp = new Vector3(0, 18, 0);
        private static Vector3 askNormal = new Vector3(0, 6.9f, 0);
        /// <summary>
        /// Server time at which the ask-for-lives cooldown ends; it is read from and saved to the
        /// bag's CD_AskLive item.
        /// </summary>
        private long askTimeStamp;
        /// <summary>
        /// True while that cooldown runs; OnUpdate refreshes the countdown text only while it is
        /// set.
        /// </summary>
        private bool shouldCheckCd = false;
        /// <summary>
        /// Seconds until the next countdown refresh; starting at 0 makes the first OnUpdate refresh
        /// at once.
        /// </summary>
        private float helpTimer = 0;
        private InputField inputField;
        private ScrollRect scrollRect;
        private RectTransform realContent;
        private GameObject prefab;

        /// <summary>
        /// Rows currently shown, in the same order as their siblings under the content transform.
        /// </summary>
        private List<ChatMemberRecord> recordList = new List<ChatMemberRecord>();

        private float spacing = 20;

        /// <summary>
        /// Summed row heights plus spacing. It can fall below CONTENT_MIN_HEIGHT, and in that case
        /// the content rect keeps its last size.
        /// </summary>
        private float contentHeight = 0;

        private const float CONTENT_MIN_HEIGHT = 611.97f;
        /// <summary>
        /// Longest message, after formatting, that OnEndEdit2Send will send.
        /// </summary>
        private const int CHAT_MAX_COUNT = 50;

        /// <summary>
        /// Hidden rows waiting for reuse; they are taken from the front and added at the back.
        /// </summary>
        private List<ChatMemberRecord> pool = new List<ChatMemberRecord>();

        //网络事件
        void RegisteNetEvents()
        {
            // Reset and logout replies both send the shown rows back into the pool.
            SocialSession.GetInst().RegisterListener(P.Id.StcResetChat, OnResetChatPool, 1);
            SocialSession.GetInst().RegisterListener(P.Id.StcLogout, OnResetChatPool, 1);
            SocialSession.GetInst().RegisterListener(P.Id.StcHelpUnion, OnHelpUnion, 1);
            SocialSession.GetInst().RegisterListener(P.Id.StcOpenChatUnion, OnOpenChatUnion, 1);
            SocialSession.GetInst().RegisterListener(P.Id.StcAskLiveUnion, OnAskLiveUnion, 1);
            SocialSession.GetInst().RegisterListener(P.Id.StcChatUnion, OnChatUnion, 1);
            SocialSession.GetInst().RegisterListener(P.Id.StcChatUpdateBro, OnChatUpdateBro, 1);
            SocialSession.GetInst().RegisterListener(P.Id.StcChatUnionBroAdd, OnChatAddBro, 1);
            SocialSession.GetInst().RegisterListener(P.Id.StcChatUnionBroRemove, OnChatRemoveBro, 1);
        }

        //ui事件
        void RegisterUIEvent()
        {
            Singleton.Instance.AddClientHandler(UIEventDefine.LiveGet, InitAskBtn);
        }

        /// <summary>
        /// Finds the child UI parts by path and loads the row prefab before RegisteEvent, because
        /// the listeners bound there use these references.
        /// </summary>
        protected override sealed void OnInit()
        {
            base.OnInit();
            scrollRect = GetUIComponentByPath<ScrollRect>("ScrollView");
            realContent = GetUIComponentByPath<RectTransform>("ScrollView/Viewport/Content");
            prefab = AssetBundleManager.GetInstance().LoadAsset("ChatMemberRecord.prefab") as GameObject;
            askLiveBtn = GetUIComponentByPath<Button>("askLives");
            askLiveRect = GetUIComponentByPath<RectTransform>("askLives/Image");
            redPoint = GetGameObjectByPath("askLives/Redpoint");
            askHeart = GetUIComponentByPath<Image>("askLives");
            askDes = GetUIComponentByPath<Text>("askLives/Text");
            askCd = GetUIComponentByPath<Text>("askLives/time");
            inputField = GetUIComponentByPath<InputField>("InputField");
            RegisteEvent();
        }

        /// <summary>
        /// Callers must check pool.Count first. Moving the row to the last sibling puts it below
        /// the rows already shown, matching its new place at the end of recordList.
        /// </summary>
        ChatMemberRecord PopRecordPool()
        {
            var res = pool[0];
            pool.RemoveAt(0);
            res.gameObject.transform.SetAsLastSibling();
            UITool.SetGoActive(true, res.gameObject);
            return res;
        }

        void PushRecordPool(ChatMemberRecord record)
        {
            UITool.SetGoActive(false, record.gameObject);
            pool.Add(record);
        }

        /// <summary>
        /// Hides every shown row into the pool and zeroes contentHeight; the content rect is not
        /// resized here, so the next InitChatInfo sets it.
        /// </summary>
        public void ResetPool()
        {
            for (int i = 0; i < recordList.Count; i++)
            {
                PushRecordPool(recordList[i]);
            }

            recordList.Clear();
            contentHeight = 0;
        }

        
        public void ResetScrollPos()
        {
            // Pulls an overshooting scroll position back into the 0 to 1 range; positions already
            // inside are left alone so scrolling is not disturbed.
            if (scrollRect.verticalNormalizedPosition < 0 || scrollRect.verticalNormalizedPosition > 1)
                scrollRect.verticalNormalizedPosition =
                    Mathf.Clamp(scrollRect.verticalNormalizedPosition, 0, 1);
        }

        //刷新求助按钮
        void InitAskBtn()
        {
            askTimeStamp = Bag.Inst.GetLongItemData(EItemType.CD_AskLive);
            // A stored end time still ahead of server time means the cooldown runs: the button is
            // locked, its image raised and the countdown shown.
            shouldCheckCd = askTimeStamp > TimeUtil.GetServerTime();
            if (shouldCheckCd)
            {
                askLiveBtn.interactable = false;
                askLiveRect.anchoredPosition = askUp;
                askCd.enabled = true;
                redPoint.SetActive(false);
                Singleton.Instance.TriggerHandler(UIEventDefine.GuildHelpRed, false);
            }
            else
            {
                askLiveBtn.interactable = true;
                askLiveRect.anchoredPosition = askNormal;
                askCd.enabled = false;
                // The red dot shows only when fewer than 10 lives are held, the same limit
                // OnAskLiveBtnClicked enforces; the GuildHelpRed event passes the same flag on.
                var dot = DBCache.Inst.live.List.Count < 10;
                redPoint.SetActive(dot);
                Singleton.Instance.TriggerHandler(UIEventDefine.GuildHelpRed, dot);
            }
        }

        //刷新聊天记录
        void InitChatInfo(List<GuildChatMsgData> allChatData)
        {
            // All old rows go to the pool first, so each message below reuses a pooled row before
            // a new prefab is made.
            ResetPool();
            ChatMemberRecord record = null;
            for (int i = 0; i < allChatData.Count; i++)
            {
                if (pool.Count > 0)
                {
                    record = PopRecordPool();
                    record.Refresh(allChatData[i]);
                    recordList.Add(record);
                }
                else
                {
                    var go = UITool.CreateAndSetParent(prefab, realContent);
                    record = Make<ChatMemberRecord>(go);
                    record.Refresh(allChatData[i]);
                    recordList.Add(record);
                }

                contentHeight += allChatData[i].prefabHeight;
            }
            // Adds spacing between rows plus 20 extra. Three rows of 38, 194 and 173.84 give
            // 405.84 + 2 * 20 + 20 = 465.84, which is under the minimum, so the rect uses 611.97.
            // An empty list gives -20 + 20 = 0.
            contentHeight += (allChatData.Count - 1) * spacing + 20;
            if (contentHeight > CONTENT_MIN_HEIGHT)
            {
                realContent.anchoredPosition = new Vector3(0, contentHeight);
                realContent.sizeDelta = new Vector2(realContent.sizeDelta.x, contentHeight);
            }
            else
            {
                realContent.anchoredPosition = new Vector3(0, CONTENT_MIN_HEIGHT);
                realContent.sizeDelta = new Vector2(realContent.sizeDelta.x, CONTENT_MIN_HEIGHT);
            }
        }

        void OffsetHeight(float offset)
        {
            // The rect is resized only while the total stays above the minimum. Below it, the rect
            // keeps its last size while contentHeight still follows the rows.
            contentHeight += offset;
            if (contentHeight > CONTENT_MIN_HEIGHT)
            {
                realContent.anchoredPosition = new Vector3(0, contentHeight);
                realContent.sizeDelta = new Vector2(realContent.sizeDelta.x, contentHeight);
            }
        }

        void AddMsg(GuildChatMsgData chatMsgData)
        {
            ChatMemberRecord record = null;
            if (pool.Count > 0)
            {
                record = PopRecordPool();
                record.Refresh(chatMsgData);
                recordList.Add(record);
            }
            else
            {
                var go = UITool.CreateAndSetParent(prefab, realContent);
                record = Make<ChatMemberRecord>(go);
                record.Refresh(chatMsgData);
                recordList.Add(record);
            }

            // Each added row counts its own height plus one spacing.
            OffsetHeight(chatMsgData.prefabHeight + spacing);
            // Only plain chat rows play the show animation; join, leave, help and skill rows
            // appear without it.
            if (record.data.chatType == GuildChatMsgData.EChatType.Chat)
                record.DoChatShowAnim();
        }

        void RemoveMsg(long hashCode)
        {
            // Finds the first row with the given hash; an unknown hash changes nothing.
            int removeIndex = -1;
            for (int i = 0; i < recordList.Count; i++)
            {
                if (recordList[i].data.hashCode == hashCode)
                {
                    removeIndex = i;
                    break;
                }
            }

            if (removeIndex != -1)
            {
                var record = recordList[removeIndex];
                recordList.RemoveAt(removeIndex);
                PushRecordPool(record);
                // Subtracts the same height plus spacing that AddMsg added.
                OffsetHeight(-(record.data.prefabHeight + spacing));
            }
        }

        public void UpdateMsg(GuildChatMsgData chatMsgData)
        {
            // Refreshes the first row whose hash matches; an unknown hash changes nothing and no
            // row is added.
            for (int i = 0; i < recordList.Count; i++)
            {
                if (recordList[i].data.hashCode == chatMsgData.hashCode)
                {
                    recordList[i].Refresh(chatMsgData);
                    break;
                }
            }
        }

        private void OnEndEdit2Send(string text)
        {
            // Text is formatted first, then rejected when it is empty, longer than 50 characters
            // or only spaces. The input is cleared only after a send, so rejected text stays in
            // the field.
            text = GuildNameUtil.Fomat(text);
            if (string.IsNullOrEmpty(text)) return;
            if (text.Length > CHAT_MAX_COUNT) return;
            if (GuildNameUtil.IsAllSpace(text)) return;
            CTS_ChatUnion_MSG msg = SocialUtils.CreateMsg<CTS_ChatUnion_MSG>();
            msg.Text = text;
            SocialSession.GetInst().Send(P.Id.CtsChatUnion, msg);
            inputField.text = String.Empty;
        }

        public void OnAskLiveBtnClicked(GameObject go)
        {
            // Holding 10 or more lives blocks the request with a tip; the server reply is handled
            // in OnAskLiveUnion.
            if (DBCache.Inst.live.List.Count >= 10)
            {
                SimpleTipPanel.Show(PackagedErrorCode.LIVE_FULL_GET_toString());
                return;
            }

            CTS_AskLiveUnion_MSG msg = SocialUtils.CreateMsg<CTS_AskLiveUnion_MSG>();
            msg.NotNull = 1;
            SocialSession.GetInst().Send(P.Id.CtsAskLiveUnion, msg);
        }

        public override sealed void OnUpdate(float delta)
        {
            base.OnUpdate(delta);
            // Nothing, including the row time refresh, runs while the panel is hidden.
            if (!gameObject.activeInHierarchy) return;
            if (shouldCheckCd)
            {
                helpTimer -= delta;
                if (helpTimer <= 0)
                {
                    askCd.text = UITool.FormatRemainTimeWithoutSecond(askTimeStamp);
                    // An empty countdown string marks the end of the cooldown, so InitAskBtn
                    // rebuilds the button.
                    if (askCd.text == string.Empty)
                    {
                        InitAskBtn();
                        shouldCheckCd = false;
                    }

                    // Countdown text updates once per second rather than every frame.
                    helpTimer = 1f;
                }
            }

            // Each shown row updates its own time text on every active frame.
            foreach (var record in recordList)
            {
                record.RefreshTime();
            }
        }

        private void OnChatUnion(KeyValues<string, System.Object> kv)
        {
            var msg = kv["msg"] as STC_ChatUnion_MSG;
            switch (msg.ErrorCode)
            {
                case 0:
                    break;
                // Chatting too often shows the remaining wait, formatted from ChatMills.
                case PackagedErrorCode.UNION_CHAT_OFTEN_ERROR:
                    var time = UITool.FormatTimeLeft((int)msg.ChatMills);
                    UITool.ShowErrorTip(msg.ErrorCode, time);
                    break;
                default:
                    UITool.ShowErrorTip(msg.ErrorCode);
                    break;
            }
        }

        private void OnResetChatPool(KeyValues<string, System.Object> kv)
        {
            ResetPool();
        }

        public void GetAllChatData()
        {
            // Requests the full chat history; the reply is handled by OnOpenChatUnion.
            CTS_OpenChatUnion_MSG msg = SocialUtils.CreateMsg<CTS_OpenChatUnion_MSG>();
            msg.NotNull = 1;
            SocialSession.GetInst().Send(P.Id.CtsOpenChatUnion, msg);
        }

        private void OnAskLiveUnion(KeyValues<string, System.Object> kv)
        {
            STC_AskLiveUnion_MSG msg = kv["msg"] as STC_AskLiveUnion_MSG;
            var errorCode = msg.ErrorCode;
            switch (errorCode)
            {
                case PackagedErrorCode.SUCCESS:
                    // Cooldown end is server time plus the configured ask-help cooldown. It is
                    // saved to the bag so InitAskBtn reads it back and locks the button.
                    askTimeStamp = TimeUtil.GetServerTime() + Convert.ToInt64(PackagedParam.LifeGuildAskHelpCD());
                    Bag.Inst.SetItemData(EItemType.CD_AskLive, askTimeStamp);
                    shouldCheckCd = true;
                    InitAskBtn();
                    GuildLogUtil.LogAskHelp();
                    SDKLogUtil.getInstance().LogUserOperate("button", 8, 1 + "");
                    break;
                default:
                    UITool.ShowErrorTip(errorCode);
                    Logger.LogRed("dev_a", " OnAskLiveUnion errorCode = " + errorCode);
                    break;
            }
        }

        private void OnOpenChatUnion(KeyValues<string, System.Object> kv)
        {
            STC_OpenChatUnion_MSG msg = kv["msg"] as STC_OpenChatUnion_MSG;
            var errorCode = msg.ErrorCode;
            switch (errorCode)
            {
                case PackagedErrorCode.SUCCESS:
                    List<GuildChatMsgData> allChatData = new List<GuildChatMsgData>();
                    // Every message in the reply becomes view data before the rows are rebuilt.
                    foreach (var chatMsg in msg.TextAll)
                    {
                        allChatData.Add(new GuildChatMsgData(chatMsg));
                    }

                    //求助
                    InitAskBtn();
                    //聊天
                    InitChatInfo(allChatData);
                    break;
                default:
                    UITool.ShowErrorTip(errorCode);
                    Logger.LogRed("dev_a", " OnOpenChatUnion errorCode = " + errorCode);
                    break;
            }
        }

        private void OnHelpUnion(KeyValues<string, System.Object> kv)
        {
            STC_HelpUnion_MSG msg = kv["msg"] as STC_HelpUnion_MSG;
            switch (msg.ErrorCode)
            {
                case 0:
                    var rewardItemCount = msg.Reward.ItemNum;
                    // Reward coins go into both DelayedCoins and the bag before the coin-collect
                    // animation starts on the main panel.
                    DBCache.Inst.bag.DelayedCoins += rewardItemCount;
                    Bag.Inst.AddItemCount(EItemType.Coins, rewardItemCount, "帮别人点心");
                    var mainPanel = (MainPanel)StageManager.getInstance().CurrentStage.UIManager.GetUIPanel(302, UICollection.EUIParentType.UICanvas);
                    mainPanel.mainPanelAnimMgr.StartCoinCollectAnimation(rewardItemCount, 10);
                    GuildLogUtil.LogHelp();
                    break;
                case PackagedErrorCode.UNION_HELP_ERROR:
                    // The help cooldown error shows the server's Cooldown value inside the error
                    // text.
                    SimpleTipPanel.Show(string.Format(PackagedErrorCode.UNION_HELP_ERROR_toString(), msg.Cooldown));
                    break;
                default:
                    UITool.ShowErrorTip(msg.ErrorCode);
                    break;
            }
        }

        private void OnChatUpdateBro(KeyValues<string, System.Object> kv)
        {
            STC_ChatUpdate_Bro_MSG msg = kv["msg"] as STC_ChatUpdate_Bro_MSG;
            // Broadcast handlers rebuild view data from the message and pass it to UpdateMsg,
            // AddMsg or RemoveMsg.
            var chatData = new GuildChatMsgData(msg.ChatMsg);
            UpdateMsg(chatData);
        }


        private void OnChatAddBro(KeyValues<string, System.Object> kv)
        {
            STC_ChatUnion_Bro_Add_MSG msg = kv["msg"] as STC_ChatUnion_Bro_Add_MSG;
            var chatData = new GuildChatMsgData(msg.ChatMsg);
            AddMsg(chatData);
        }

        private void OnChatRemoveBro(KeyValues<string, System.Object> kv)
        {
            STC_ChatUnion_Bro_Remove_MSG msg = kv["msg"] as STC_ChatUnion_Bro_Remove_MSG;
            RemoveMsg(msg.Hashcode);
        }

        void RegisteEvent()
        {
            // Binds the button click and the input end-edit first, then the socket and UI events.
            EventTriggerListener.BindClicked(askLiveBtn.gameObject, OnAskLiveBtnClicked);
            //发送消息 soket
            inputField.onEndEdit.AddListener(OnEndEdit2Send);
            RegisteNetEvents();
            RegisterUIEvent();
        }

        public void RemoveEvent()
        {
            inputField.onEndEdit.RemoveListener(OnEndEdit2Send);
            SocialSession.GetInst().RemoveListener(P.Id.StcResetChat, OnResetChatPool);
            SocialSession.GetInst().RemoveListener(P.Id.StcLogout, OnResetChatPool);
            SocialSession.GetInst().RemoveListener(P.Id.StcHelpUnion, OnHelpUnion);
            SocialSession.GetInst().RemoveListener(P.Id.StcOpenChatUnion, OnOpenChatUnion);
            SocialSession.GetInst().RemoveListener(P.Id.StcAskLiveUnion, OnAskLiveUnion);
            SocialSession.GetInst().RemoveListener(P.Id.StcChatUnion, OnChatUnion);
            SocialSession.GetInst().RemoveListener(P.Id.StcChatUpdateBro, OnChatUpdateBro);
            SocialSession.GetInst().RemoveListener(P.Id.StcChatUnionBroAdd, OnChatAddBro);
            SocialSession.GetInst().RemoveListener(P.Id.StcChatUnionBroRemove, OnChatRemoveBro);
            RemoveUIEvent();
        }

        public void RemoveUIEvent()
        {
            Singleton.Instance.RemoveClientHandler(UIEventDefine.LiveGet, InitAskBtn);
        }
    }
}
