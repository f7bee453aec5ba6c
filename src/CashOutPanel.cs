/*
 * Drives the cash-out popup. It shows the player's balance and the amount under review, builds one
 * selectable row per withdrawal tier, and submits the chosen tier. OnShow takes the tier list as
 * its parameter, draws the balance and rows, and registers event handlers. A row's toggle reports
 * its tier id and amount back through CashOutSelectMoney. OnCashOut checks the selection against
 * the balance and sends a request; a successful reply passes the amount to PluginUser.Cash. The
 * success, failure or cancel event that follows clears the selection and re-enables the button.
 * Tutorial hooks step or break TutorialOnceMainPanelCashOut along the way.
 */
using DG.Tweening;
using IxroLia.UIComponent;
using Google.Protobuf.Collections;
using PHongBao;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class CashOutPanel : BaseUIPanel
    {
        /// <summary>
        /// Index 0 is the enabled button sprite and index 1 the grey one; OnShow chooses between
        /// them.
        /// </summary>
        private string[] btnImage = new string[2]
        {
            "base_btn_lv02","base_btn_hui02"
        };
        private int cashOutMoneyId; //兑换ID

        /// <summary>
        /// Amounts here are in hundredths of a yuan; display code divides by 100, so 1250 shows as
        /// 12.5元.
        /// </summary>
        private int cashOutMoney;   //玩家兑换钱
        /// <summary>
        /// Snapshot of cashOutMoney taken when the request is sent. The amount later passed to
        /// PluginUser.Cash is therefore the one that was checked, even if another row is picked
        /// while the request is in flight.
        /// </summary>
        private int requestedCashOutMoney;  //已提交请求的兑换钱
        private int cashBalance;    //玩家现余额

        private List<CashOutStepData> cashOutStepList;   //每个档位兑换钱
        private Google.Protobuf.Collections.RepeatedField<HongBaoDangWei> cashOutData;   //T后台配置表

        /// <summary>
        /// Index 0 is shown on success and index 1 on failure; the cancel handler shows no text.
        /// </summary>
        private string[] cashEventStr;  //兑换成功，失败，取消字符

        #region  Component

        private Image closeBtn;

        private Text balance;   //余额
        private Text examine;   //审核

        private Image cashOutBtn;   //提现
        private Image exchangeBtn;  //兑换记录

        private Transform taskInfoGroup;    //挑战信息组
        private GameObject taskInfoPrefab;  //挑战信息预设
        private List<CashTaskInfo> taskInfos;   //挑战信息

        private Image rushBtn;  //提现关卡
        private Text rushDes1;
        private Text rushDes2;

        private Image taskBtn;  //已完成任务
        private Text taskDes1;
        private Text taskDes2;

        private Image helpBtn;  //帮助
        private Image helpCloseBtn;
        private Image helpBlackBtn;
        private GameObject helpPanel;
        private Text helfDes;   //帮助介绍
        #endregion

        /// <summary>
        /// Cleared while a request is pending, and set again on every failure path and on each
        /// result event.
        /// </summary>
        private bool isCashOutBtn = false;  //防止用户多次点击
        /// <summary>
        /// Invoked once by OnHide and then cleared, so it does not fire on a later hide.
        /// </summary>
        public System.Action onHideCallBack;
        private GameObject tempFirst;   //引导用提现条目

        protected override void OnInit()
        {
            InitLayout();
        }

        protected void InitLayout()
        {
            taskInfos = new List<CashTaskInfo>();

            balance = this.GetUIComponentByPath<Text>("cash/balance/value");
            examine = this.GetUIComponentByPath<Text>("cash/examine/value");
            cashOutBtn = this.GetUIComponentByPath<Image>("cash/cashBtn");
            exchangeBtn = this.GetUIComponentByPath<Image>("cash/exchangeBtn");

            taskInfoGroup = this.GetUIComponentByPath<Transform>("task");
            taskInfoPrefab = this.GetGameObjectByPath("task/taskInfo");
            closeBtn = this.GetUIComponentByPath<Image>("bg/closeBtn");
            helpBtn = this.GetUIComponentByPath<Image>("bg/helpBtn");

            rushBtn = this.GetUIComponentByPath<Image>("rushLevel/rushBtn");
            rushDes1 = this.GetUIComponentByPath<Text>("rushLevel/des1");
            rushDes2 = this.GetUIComponentByPath<Text>("rushLevel/des2");
            taskBtn = this.GetUIComponentByPath<Image>("finishTask/taskBtn");
            taskDes1 = this.GetUIComponentByPath<Text>("finishTask/des1");
            taskDes2 = this.GetUIComponentByPath<Text>("finishTask/des2");

            helpPanel = this.GetGameObjectByPath("helpPanel");
            helpCloseBtn = this.GetUIComponentByPath<Image>("helpPanel/bg/closedBtn");
            helpBlackBtn = this.GetUIComponentByPath<Image>("helpPanel/blackbg");
            helfDes = this.GetUIComponentByPath<Text>("helpPanel/Scroll View/text");

            cashOutStepList = new List<CashOutStepData>();
            // Rows already present under the group are wrapped first, so rows created later in
            // RefreshTaskInfos line up with child order.
            foreach(Transform child in taskInfoGroup)
            {
                taskInfos.Add(this.Make<CashTaskInfo>(child.gameObject));
            }

            cashEventStr = PackagedLanguage.Cash_CashOutEvent_toString().Split('&');

            EventTriggerListener.BindClicked(closeBtn.gameObject, OnClose);
            EventTriggerListener.BindClicked(cashOutBtn.gameObject, OnCashOut);
            EventTriggerListener.BindClicked(exchangeBtn.gameObject, OnExchangeRecord);
            EventTriggerListener.BindClicked(helpBtn.gameObject, OnHelp);
            EventTriggerListener.BindClicked(helpCloseBtn.gameObject, OnHelpClose);
            EventTriggerListener.BindClicked(helpBlackBtn.gameObject, OnHelpClose);
            EventTriggerListener.BindClicked(rushBtn.gameObject, OnRushLevel);
            EventTriggerListener.BindClicked(taskBtn.gameObject, OnGoToTask);
        }

        /// <summary>
        /// Called from every OnShow; UnRegistEvent removes the same five handlers.
        /// </summary>
        protected void RegistUIEvent()
        {
            Singleton.Instance.AddClientHandler<int, int>(UIEventDefine.CashOutSelectMoney, RefreshSelectMoney);            
            Singleton.Instance.AddClientHandler<string>(UIEventDefine.cashSuccess, RefreshCashSuccess);
            Singleton.Instance.AddClientHandler<string>(UIEventDefine.cashFailure, RefreshCashFailure);
            Singleton.Instance.AddClientHandler<string>(UIEventDefine.cashCancel, RefreshCashCancel);
            Singleton.Instance.AddClientHandler(UIEventDefine.HongBaoYuEChange, RefreshMoney);
        }

        protected override void UnRegistEvent()
        {
            Singleton.Instance.RemoveClientHandler<int, int>(UIEventDefine.CashOutSelectMoney, RefreshSelectMoney);            
            Singleton.Instance.RemoveClientHandler<string>(UIEventDefine.cashSuccess, RefreshCashSuccess);
            Singleton.Instance.RemoveClientHandler<string>(UIEventDefine.cashFailure, RefreshCashFailure);
            Singleton.Instance.RemoveClientHandler<string>(UIEventDefine.cashCancel, RefreshCashCancel);
            Singleton.Instance.RemoveClientHandler(UIEventDefine.HongBaoYuEChange, RefreshMoney);
        }

        protected override void OnShow(object param = null)
        {
            isCashOutBtn = true;
            // The tier list arrives as the show parameter; any other type yields null through the
            // as cast.
            cashOutData = param as RepeatedField<HongBaoDangWei>;

            // A fresh show starts with no tier selected, so OnCashOut rejects until a row is
            // picked.
            cashOutMoney = 0;
            RefreshMoney();
            TutorialUtil.TryNext<TutorialOnceMainPanelCashOut>(2);

            short curstage_id = StageManager.getInstance().GetCurrentStage().stageId;
            // The rush and task buttons take raycasts and use the enabled sprite only when the
            // current stage is not GAMEPLAY. Inside gameplay they are greyed and ignore clicks.
            bool isLockByStage = curstage_id != StageManager.GAMEPLAY;
            int imageLockIndex = isLockByStage ? 0 : 1;
            UITool.SetIsRaycastTarget(rushBtn.gameObject, isLockByStage);
            UITool.SetIsRaycastTarget(taskBtn.gameObject, isLockByStage);
            UITool.ChangeImage(rushBtn, btnImage[imageLockIndex]);
            UITool.ChangeImage(taskBtn, btnImage[imageLockIndex]);

            // Each description string holds two parts joined by '&'.
            string[] desStr = PackagedLanguage.Cash_Des1_toString().Split('&');
            taskDes1.text = desStr[0];
            taskDes2.text = desStr[1];
            desStr = PackagedLanguage.Cash_Des2_toString().Split('&');
            rushDes1.text = desStr[0];
            rushDes2.text = desStr[1];
            RefreshTaskInfos();
            RegistUIEvent();

            SDKLogUtil.getInstance().LogUserOperate("panel", 12, "1");//日志
        }

        
        /// <summary>
        /// 刷新玩家货币数据
        /// </summary>
        public void RefreshMoney()
        {
            // The balance and review amount are read from the bag in hundredths and shown divided
            // by 100; for example, 305 becomes 3.05元. The method ends by redrawing the rows, which
            // turns every row's toggle off.
            cashBalance = Bag.Inst.GetItemCount(EItemType.yuEhave);
            balance.text = cashBalance * 1f/100 + "元";
            examine.text = Bag.Inst.GetItemCount(EItemType.yuEshenHe) * 1f/100 + "元";
            RefreshTaskInfos();
        }
       
        /// <summary>
        /// 请求后台提现档位配置表
        /// </summary>
        private void OnRefreshTaskInfos()
        {
            // Asks the server for the current tier list; ReceiveCashOutData handles the reply.
            Active_CashOut_Request request = new Active_CashOut_Request(ReceiveCashOutData);
            CTS_HongBao_Get_DangWei_MSG MessageData = (CTS_HongBao_Get_DangWei_MSG)request.baseMessage.MessageData;
            MessageData.NotUse = 1;
            MsgSender.Instance.Send(request,false);
        }

        private void ReceiveCashOutData(STC_HongBao_Get_DangWei_MSG msg, BackReason reason)
        {
            // On a transport or server error, the old cashOutData is redrawn and the tutorial is
            // broken off.
            if (reason != BackReason.OnSuccess)
            {
                SimpleTipPanel.Show(PackagedLanguage.Turntable_01_toString());
                RefreshTaskInfos();
                TutorialUtil.TryBreak<TutorialOnceMainPanelCashOut>();
                return;
            }
            if(msg.ErrorCode != 0)
            {
                UITool.ShowErrorTip((int)msg.ErrorCode);
                RefreshTaskInfos();
                TutorialUtil.TryBreak<TutorialOnceMainPanelCashOut>();
                return;
            }
            // Only a clean reply replaces the tier list.
            cashOutData = msg.DangWei;
            RefreshTaskInfos();
        }
        
        /// <summary>
        /// 刷新任务信息
        /// </summary>
        private void RefreshTaskInfos()
        {
            // allowSwitchOff is opened during the rebuild so RefreshData can turn every row off.
            // It is closed again at the end, so clicking a selected row cannot unselect it.
            taskInfoGroup.GetComponent<ToggleGroup>().allowSwitchOff = true;

            cashOutStepList.Clear();
            foreach(HongBaoDangWei data in cashOutData)
            {
                CashOutStepData newdata = new CashOutStepData();
                newdata.SetData(data.Id, data.OpenLevel, data.Money, data.IsNew);
                cashOutStepList.Add(newdata);
            }
            // Orders rows by ascending tier id.
            cashOutStepList.Sort((data1,data2)=> { return data1.id > data2.id ? 1:-1; });

            // Creates rows only for tiers beyond the current child count; for example, 5 tiers and
            // 3 children add 2. Surplus rows are never destroyed, only left hidden.
            int addCount = cashOutStepList.Count - taskInfoGroup.childCount;
            for (int i = 0; i < addCount; i++)
            {
                taskInfos.Add(this.Make<CashTaskInfo>(UITool.CreateAndSetParent(taskInfoPrefab, taskInfoGroup)));
            }

            // All rows are hidden first, then the first Count rows are shown and filled, so
            // leftovers from a longer earlier list stay hidden.
            foreach(Transform tran in taskInfoGroup)
            {
                tran.gameObject.SetActive(false);
            }

            for(int i = 0;i < cashOutStepList.Count; i++)
            {

                taskInfos[i].gameObject.SetActive(true);
                taskInfos[i].RefreshData(cashOutStepList[i]);
            }
            taskInfoGroup.GetComponent<ToggleGroup>().allowSwitchOff = false;
        }

        private void OnExchangeRecord(GameObject go)
        {
            if (!NetworkState.IsNetReachable())
            {
                SimpleTipPanel.Show(PackagedErrorCode.SIGN_BAD_SERVER_toString());
                return;
            }
            PluginUser.getInstance().ShowCash();
        }

        private void OnCashOut(GameObject go)
        {
            // Ignores clicks while a request is pending.
            if (!isCashOutBtn)
            {
                return;
            }
            isCashOutBtn = false;

            // Each failed check shows a tip, re-enables the button and breaks the tutorial before
            // returning.
            if(!NetworkState.IsNetReachable())
            {
                SimpleTipPanel.Show(PackagedErrorCode.SIGN_BAD_SERVER_toString());
                isCashOutBtn = true;
                TutorialUtil.TryBreak<TutorialOnceMainPanelCashOut>();
                return;
            }

            if (cashOutMoney <= 0)
            {
                SimpleTipPanel.Show(PackagedLanguage.Cash_NotSelectMoney_toString());
                isCashOutBtn = true;
                TutorialUtil.TryBreak<TutorialOnceMainPanelCashOut>();
                return;
            }

            // The selected amount must not exceed the balance read in RefreshMoney; for example,
            // selecting 1000 against a balance of 500 shows the not-enough tip.
            if (cashOutMoney > cashBalance)
            {
                SimpleTipPanel.Show(PackagedLanguage.Cash_NotHaveEnoughMoney_toString());
                isCashOutBtn = true;
                TutorialUtil.TryBreak<TutorialOnceMainPanelCashOut>();
                return;
            }
            // Only the tier id is sent; the amount stays on the client in requestedCashOutMoney.
            Active_CashOutJudge_Request request = new Active_CashOutJudge_Request(ReceiveJudgeCashOutData);
            CTS_HongBao_Ti_Xian_MSG MessageData = (CTS_HongBao_Ti_Xian_MSG)request.baseMessage.MessageData;
            MessageData.DangWeiId = cashOutMoneyId;
            requestedCashOutMoney = cashOutMoney;
            MsgSender.Instance.Send(request,false);
            TutorialUtil.TryNext<TutorialOnceMainPanelCashOut>(4);
        }

        private void ReceiveJudgeCashOutData(STC_HongBao_Ti_Xian_MSG msg, BackReason reason)
        {
            if (reason != BackReason.OnSuccess)
            {
                SimpleTipPanel.Show(PackagedLanguage.Turntable_01_toString());
                isCashOutBtn = true;
                TutorialUtil.TryBreak<TutorialOnceMainPanelCashOut>();
                return;
            }
            if(msg.ErrorCode != 0)
            {
                UITool.ShowErrorTip((int)msg.ErrorCode);
                isCashOutBtn = true;
                TutorialUtil.TryBreak<TutorialOnceMainPanelCashOut>();
                return;
            }
            // On success the button stays disabled until one of the cash result events re-enables
            // it.
            if (msg.IsSuccess)
            {
                PluginUser.getInstance().Cash(requestedCashOutMoney);
            }
            else
            {
                Debug.Log("CTS_HongBao_Ti_Xian_MSG协议isSuccess返回false");
                isCashOutBtn = true;
                TutorialUtil.TryBreak<TutorialOnceMainPanelCashOut>();
            }
        }

        private void OnHelpClose(GameObject go)
        {
            helpPanel.SetActive(false);
        }

        private void OnHelp(GameObject go)
        {
            helpPanel.SetActive(true);
            helfDes.text = PackagedLanguage.Cash_Help_toString();
        }

        private void OnGoToTask(GameObject go)
        {
            StageManager.getInstance().CurrentStage.UIManager.ShowUI((int)UIConst.StagePanelId.LimitedGameTaskPanel, null);
        }

        private void OnRushLevel(GameObject go)
        {
            // An active forced tutorial is advanced before the level is entered.
            if(TutorialDataManager.currentTutorial != null)
            {
                TutorialPanel.Instance.tutorialForcePart.Next();
            }
            // The current level is reset from the Level count in the bag. If it exceeds
            // MAX_ENTER_LEVEL, the tip shows that maximum and the prepare panel is not opened.
            LevelManager.Instance.SetCurLevel(Bag.Inst.GetItemCount(EItemType.Level), LevelEnterType.Normal);
            int real_cur_level = LevelManager.Instance.CurLevel;
            int max_enter_level = PackagedParam.MAX_ENTER_LEVEL();
            if (real_cur_level > max_enter_level)
            {
                SimpleTipPanel.Show(string.Format(PackagedErrorCode.NO_HAVE_LEVEL_toString(), max_enter_level));
                return;
            }
            mUIManager.ShowUI((int)UIConst.StagePanelId.PreparePlayPanel);
        }
        
        /// <summary>
        /// Cancel clears the selection, shows nothing, and refetches the tiers from the server
        /// instead of redrawing the cached list.
        /// </summary>
        private void RefreshCashCancel(string obj)
        {
            cashOutMoney = 0;
            OnRefreshTaskInfos();
            isCashOutBtn = true;
            TutorialUtil.TryNext<TutorialOnceMainPanelCashOut>(5);
        }

        /// <summary>
        /// Failure redraws the cached tier list without a server request.
        /// </summary>
        private void RefreshCashFailure(string obj)
        {
            cashOutMoney = 0;
            SimpleTipPanel.Show(cashEventStr[1]);
            isCashOutBtn = true;
            RefreshTaskInfos();
            TutorialUtil.TryNext<TutorialOnceMainPanelCashOut>(5);
        }

        /// <summary>
        /// Success shows its text and, like cancel, refetches the tiers from the server.
        /// </summary>
        private void RefreshCashSuccess(string obj)
        {
            cashOutMoney = 0;
            SimpleTipPanel.Show(cashEventStr[0]);
            isCashOutBtn = true;
            OnRefreshTaskInfos();
            TutorialUtil.TryNext<TutorialOnceMainPanelCashOut>(5);
        }

        /// <summary>
        /// Handles the row toggles' CashOutSelectMoney event. It only stores the pair; nothing is
        /// checked until OnCashOut.
        /// </summary>
        public void RefreshSelectMoney(int id,int money)
        {
            cashOutMoneyId = id;
            cashOutMoney = money;
        }

        private void OnClose(GameObject go)
        {
            mUIManager.HideUI((int)UIConst.StagePanelId.CashOutPanel, UICollection.EUIParentType.UICanvas);
            TutorialUtil.TryNext<TutorialOnceMainPanelCashOut>(7);
        }
        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }

        protected override void OnDestroy()
        {
        }

        protected override void OnHide()
        {
            base.OnHide();
            onHideCallBack?.Invoke();
            onHideCallBack = null;
            SDKLogUtil.getInstance().LogUserOperate("panel", 12, "2");//日志
        }

        #region  新手引导

        /// <summary>
        /// 获取引导要点击的第一个条目
        /// </summary>
        /// <returns></returns>
        public Transform GetFirstCashInfo()
        {
            // Returns the first wrapped row, which may be hidden, or null when no rows exist.
            if(taskInfos.Count > 0)
                return taskInfos[0].gameObject.transform;
            return null;
        }

        /// <summary>
        /// 获取领取按钮
        /// </summary>
        /// <returns></returns>
        public Transform GetClaimBtn()
        {
            return cashOutBtn.transform;
        }

        /// <summary>
        /// 获取关闭按钮
        /// </summary>
        /// <returns></returns>
        public Transform GetClosedBtn()
        {
            return closeBtn.transform;
        }

        /// <summary>
        /// 进入新手引导时，复制一个提现条目并放第一个，以方便引导制作
        /// </summary>
        public void EnterTutorialState()
        {
            // Grid layout is switched off so the clone, moved to first sibling, does not reflow
            // the real rows. The clone is not added to taskInfos.
            taskInfoGroup.GetComponent<ToggleGroup>().allowSwitchOff = false;
            taskInfoGroup.GetComponent<GridLayoutGroup>().enabled = false;
            tempFirst = GameObject.Instantiate(GetFirstCashInfo().gameObject, GetFirstCashInfo().transform.parent);
            tempFirst.transform.SetAsFirstSibling();
        }

        /// <summary>
        /// 引导结束，还原UI布局
        /// </summary>
        public void ExitTutorialState()
        {
            // Restores both group settings but leaves the clone in place; DestroyTutorialTempFirst
            // removes it.
            taskInfoGroup.GetComponent<ToggleGroup>().allowSwitchOff = true;
            taskInfoGroup.GetComponent<GridLayoutGroup>().enabled = true;
        }

        /// <summary>
        /// 引导结束，删除引导用的提现条目
        /// </summary>
        public void DestroyTutorialTempFirst()
        {
            GameObject.Destroy(tempFirst);
        }

        #endregion
    }
}
