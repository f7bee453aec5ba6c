/*
 * Drives a lives panel that shows one of three sections. noJoin is shown when there are no cached
 * life records and no union name, noHave when a union name exists but there are no records, and
 * have with a scrolling record list otherwise. OnInit finds the child objects, binds the buttons
 * and the LiveGet event, and sends an init request whose reply stores the received records and
 * raises LifeRefreshRed. Show and LiveGet both go through Refresh, which reads
 * DBCache.Inst.live.List to pick the section. The get-all button asks the server to confirm enough
 * records to fill lives, and its reply updates the cache and redraws.
 */
using PUnion;
using System;
using System.Collections.Generic;
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace IxroLia
{
    public class LifePart : GameUIComponent
    {
        private GameObject noJoinGo;
        private GameObject firstGo;
        private GameObject secondGo;
        private Text txtCoinCount;
        private GameObject noHaveGo;
        private GameObject haveGo;
        private Image getAllBtn;
        private GameObject joinBtn;
        private GameObject askBtn;

        private RectTransform content;
        private NewExScrollView loopScrollTool;
        private const float PREFAB_HEIGHT = 138;
        private const float SPCAING = 0;
        protected override void OnInit()
        {
            base.OnInit();
            noJoinGo = GetGameObjectByPath("noJoin");
            firstGo = GetGameObjectByPath("noJoin/firstMid");
            secondGo = GetGameObjectByPath("noJoin/secondMid");

            noHaveGo = GetGameObjectByPath("noHave");
            haveGo = GetGameObjectByPath("have");
            getAllBtn = GetUIComponentByPath<Image>("have/getAllBtn");

            txtCoinCount = GetUIComponentByPath<Text>("noJoin/firstMid/des6");
            // The first-join coin reward is written once here at init; Refresh does not update it.
            txtCoinCount.text = PackagedParam.UNION_FIRST_JOIN_ADD_COINS().ToString();
            joinBtn = GetGameObjectByPath("noJoin/joinBtn");
            askBtn = GetGameObjectByPath("noHave/askBtn");

            content = GetUIComponentByPath<RectTransform>("have/Scroll View/Viewport/container");
            loopScrollTool = Make<NewExScrollView>("have/Scroll View");
            var prefab = GetGameObjectByPath("have/Scroll View/Viewport/container/CoinRecord1");

            // OnUpdateItem fills a visible item from the cached record at its index, and InitItem
            // attaches a GuildLiveRecord to each item object; the item count is supplied later by
            // RefreshScroll.
            loopScrollTool.OnLoadInit(prefab, 1, null, OnUpdateItem, null, InitItem, new Vector2(600, 140), new Vector2(0, -8), Vector2.zero);

            // The ask button's visibility is only set here when a cooldown timestamp exists: it shows
            // once the cooldown has ended. With no stored value it stays as the prefab left it.
            long ts = Bag.Inst.GetLongItemData(EItemType.CD_AskLive);
            if (ts > 0)
            {
                UITool.SetGoActive(ts <= TimeUtil.GetServerTime(), askBtn);
            }
            
            EventTriggerListener.BindClicked(joinBtn, OnJoinBtnClicked);
            EventTriggerListener.BindClicked(askBtn, OnAskHeartBtnClicked);
            EventTriggerListener.BindClicked(getAllBtn.gameObject, OnGetAllBenClicked);
            Singleton.Instance.AddClientHandler(UIEventDefine.LiveGet, OnLiveGet);
            

            // The request goes out on every init; its reply only stores data and raises
            // LifeRefreshRed, and does not call Refresh itself.
            Send2Server();
        }

        private void OnUpdateItem(int index, GameObject go)
        {
            // index must be below the count last passed to ResetContent or
            // ResetContentAndGoOldPos, and both take that count from this same list.
            var data = DBCache.Inst.live.List[index];
            var part = go.GetComponent<EventParam>().GetUI<GuildLiveRecord>();
            part.Refresh(data);
        }

        private void InitItem(GameObject go)
        {
            var part = Make<GuildLiveRecord>(go);
        }
        

        private void Send2Server()
        {
            var request = new LiveInitRequest(OnUserLiveInit);
            (request.baseMessage.MessageData as CTS_UserLive_Init_MSG).NotNull = 1; 
            NetSender.Instance.Send(request);
        }

        private void OnUserLiveInit(STC_UserLive_Init_MSG msg, BackReason reason)
        {
            if (reason != BackReason.OnSuccess) return;
            // An empty help list returns without raising LifeRefreshRed, just as a failed request
            // does.
            if (msg.HelpList.Count == 0)
            {
                return;
            }

            foreach (var live in msg.HelpList)
            {
                LifeHelper.Instance.SaveLive2DB(live);
            }
            
            Singleton.Instance.TriggerHandler(UIEventDefine.LifeRefreshRed);
        }

        public void Show(object param = null)
        {
            Refresh();
        }

        /// <summary>
        /// first selects how the list is rebuilt: true jumps back to the start, while false keeps
        /// the previous scroll position, which is what OnLiveGet uses.
        /// </summary>
        private void Refresh(bool first = true)
        {
            if (DBCache.Inst.live.List.Count == 0)
            {
                if (string.IsNullOrEmpty(Bag.Inst.GetItemData(EItemType.UnionName)))
                {
                    ShowNoJoin();
                }
                else
                {
                    ShowNoHave();
                }
            }
            else
            {
                ShowHave(first);
            }
        }

        private void ShowNoJoin()
        {
            UITool.SetGoActive(true, noJoinGo);
            UITool.SetGoActive(false, noHaveGo, haveGo);
            // The flag picks which noJoin sub-layout is visible: firstMid, which holds the coin
            // reward text, while the flag is unset, and secondMid once it is set.
            bool isFirst = Bag.Inst.IsSettingFlag(ESettingType.JOIN_UNION_FIRST);
            UITool.SetGoActive(!isFirst, firstGo);
            UITool.SetGoActive(isFirst, secondGo);
        }

        private void ShowHave(bool first = true)
        {
            UITool.SetGoActive(true, haveGo);
            UITool.SetGoActive(false, noJoinGo, noHaveGo);
            RefreshScroll(first);
            // Only this state raises LifeRefreshRed on each redraw; the other two sections do not.
            Singleton.Instance.TriggerHandler(UIEventDefine.LifeRefreshRed);
        }

        private void ShowNoHave()
        {
            UITool.SetGoActive(true, noHaveGo);
            UITool.SetGoActive(false, noJoinGo, haveGo);
        }

        private void RefreshScroll(bool first = true)
        {
            if (first)
            {
                loopScrollTool.ResetContent(DBCache.Inst.live.List.Count);
            }
            else
            {
                loopScrollTool.ResetContentAndGoOldPos(DBCache.Inst.live.List.Count);
            }
        }

        private void OnJoinBtnClicked(GameObject go)
        {
            // Hides one UI by id on the UICanvas layer and opens another on the MainUI layer; the
            // ask button performs the same swap.
            LogicHandler.mUIManager.HideUI(639,
                UICollection.EUIParentType.UICanvas);
            LogicHandler.mUIManager.ShowUI(643, null,
                UICollection.EUIParentType.MainUI);
        }
        
        private void OnAskHeartBtnClicked(GameObject go)
        {
            LogicHandler.mUIManager.HideUI(639,
                UICollection.EUIParentType.UICanvas);
            LogicHandler.mUIManager.ShowUI(643, null,
                UICollection.EUIParentType.MainUI);
            // The ask button also raises CoinPanelAskLive, after ShowUI has been called.
            Singleton.Instance.TriggerHandler(UIEventDefine.CoinPanelAskLive);


        }

        private void OnGetAllBenClicked(GameObject go)
        {
            // Three checks end the claim before any request is sent: an active infinite-life
            // timer, lives already at or above LifeInitValue, or no cached records. Only the first
            // two show a tip.
            var infiniteSeconds = LifeHelper.Instance.GetInfiniteLeftSeconds();
            if (infiniteSeconds > 0)
            {
                SimpleTipPanel.Show(PackagedErrorCode.HAD_INFINITE_LIVE_toString());
                return;
            }

            if (Bag.Inst.GetItemCount(EItemType.Life) >= PackagedParam.LifeInitValue())
            {
                SimpleTipPanel.Show(PackagedErrorCode.LIVE_FULL_toString());
                return;
            }

            var count = DBCache.Inst.live.List.Count;
            if (count <= 0)
            {
                return;
            }

            // The number of records to claim is the missing lives divided by the per-record
            // recovery, rounded up. Example: LifeInitValue 5, current lives 2 and
            // LifeDBRecoverValue 2 give 3 missing; 3 % 2 is 1, so 3 / 2 + 1 = 2 records.
            var needCount = PackagedParam.LifeInitValue() - Bag.Inst.GetItemCount(EItemType.Life);
            if (needCount % PackagedParam.LifeDBRecoverValue() != 0)
            {
                needCount = needCount / PackagedParam.LifeDBRecoverValue() + 1;
            }
            else
            {
                needCount /= PackagedParam.LifeDBRecoverValue();
            }

            // Capped at the cached record count, so with only one cached record the example above
            // sends a single key.
            if (needCount > DBCache.Inst.live.List.Count)
            {
                needCount = DBCache.Inst.live.List.Count;
            }
            
            var request = new LiveConfirmRequest(OnConfirmCallback);
            var data = request.baseMessage.MessageData as CTS_UserLive_Confirm_MSG;
            // The first needCount keys of DBNoChargeLiveMgr.Inst.List are sent in list order.
            for (var i = 0; i < needCount; i++)
            {
                data.Keys.Add(DBNoChargeLiveMgr.Inst.List[i].Key);
            }
            NetSender.Instance.Send(request);
        }

        private void OnConfirmCallback(STC_UserLive_Confirm_MSG msg, BackReason reason)
        {
            // On failure msg can be null because the response skips deserializing, so the reason
            // is checked before any field is read.
            if (reason != BackReason.OnSuccess)
            {
                SimpleTipPanel.Show(PackagedErrorCode.SIGN_BAD_SERVER_toString());
                return;
            }
            switch (msg.ErrorCode)
            {
                case 0:
                case 1210:  // 已经被人获取的爱心
                    // Keys the server rejected are deleted from the local store before Refresh so
                    // they are not listed again. A tip is then shown and UI 637 is opened on the
                    // UICanvas layer.
                    if (msg.ErrorKeys.Count > 0)
                    {
                        foreach (var erkey in msg.ErrorKeys)
                        {
                            DBNoChargeLiveMgr.Inst.Delete(erkey);
                        }
                        SimpleTipPanel.Show(PackagedErrorCode.USER_LIFE_NOT_EXISTS_toString());
                        StageManager.getInstance().CurrentStage.UIManager.ShowUI(637, null, UICollection.EUIParentType.UICanvas);
                    }
                    if (msg.Keys.Count > 0)
                    {
                        LifeHelper.Instance.GetLifes(msg.Keys);
                    }
                    // Refresh with the default first=true rebuilds the list scrolled back to the
                    // start.
                    Refresh();
                    Singleton.Instance.TriggerHandler(UIEventDefine.LifeRefreshRed);
                    break;
                default:
                    // Any other error code is shown through UITool's error tip, and this method
                    // leaves the cache unchanged.
                    UITool.ShowErrorTip(msg.ErrorCode);
                    break;
            }
        }

        private void OnLiveGet()
        {
            Refresh(false);
        }
        
        public void OnDestroy()
        {
            // Unregisters the LiveGet handler added in OnInit so the event no longer reaches this
            // panel.
            Singleton.Instance.RemoveClientHandler(UIEventDefine.LiveGet, OnLiveGet);
        }
        public void RemoveEvent()
        {
        }
    }
}
