/*
 * Drives the bottom bar of the main screen: on init it looks up its buttons, badges and labels by
 * path, fills the task progress and balance labels, binds click handlers and subscribes to client
 * events that refresh them. Task, cash-out and email clicks first check network reachability and
 * show a tip when offline; other clicks open panels directly. The cash-out button sends a request
 * and, through the tutorial helpers, advances or breaks the cash-out tutorial depending on the
 * reply. Every subscription made in RegisterEvent has a matching removal in RemoveEvent, which
 * also forwards to the ExFuncsPanel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using IxroLia.UIComponent;
using IxroLia;
namespace IxroLia
{
	public class MainBottomPanel : GameUIComponent
	{
		private ExFuncsPanel funcs;
		private Image emailBtn;
		public GameObject emailRed;
		public Image teamBtn;
		public GameObject minGuildRed;
		public GameObject hbBtn;
		public GameObject taskBtn;
		public Text hbCount;
		public Text taskInfo;
		protected override void OnInit()
		{
			base.OnInit();
			// The sub-panel stays hidden until the funcs button is clicked.
			funcs = Make<ExFuncsPanel>("exFuns");
			funcs.Hide();
			emailBtn = GetUIComponentByPath<Image>("emailBtn");
			emailRed = GetGameObjectByPath("emailBtn/icon/mailRedBg");
			// emailRed must be looked up before CheckLifeRedPoint, which sets its visibility
			// straight after hiding it.
			emailRed.SetActive(false);
			CheckLifeRedPoint();
			teamBtn = GetUIComponentByPath<Image>("teamBtn/icon");
			minGuildRed = GetGameObjectByPath("teamBtn/icon/greenBg");
			minGuildRed.SetActive(false);
			hbBtn = GetGameObjectByPath("hbBtn");
			taskBtn = GetGameObjectByPath("taskBtn");
			taskInfo = GetUIComponentByPath<Text>("taskBtn/progress");
			hbCount = GetUIComponentByPath<Text>("hbBtn/money");
			// Runs only after taskInfo is assigned above; likewise RefreshMoney needs hbCount.
			TaskInfoUpdate();
			RegisterEvent();
			RefreshMoney();
		}


		private void RegisterEvent()
		{
			EventTriggerListener.BindClicked(emailBtn.gameObject, OnEmailBtnClick);
			EventTriggerListener.BindClicked(teamBtn.gameObject, OnTeamBtnClick);
			EventTriggerListener.BindClicked(hbBtn, OnHbBtnClick);
			EventTriggerListener.BindClicked(taskBtn, OnTaskBtnClick);
			EventTriggerListener.BindClicked(GetGameObjectByPath("shopBtn"), OnShopBtnClick);
			EventTriggerListener.BindClicked(GetGameObjectByPath("funcsBtn"), OnFuncsBtnClick);
			
			// Each handler added here is removed with the same event and delegate in RemoveEvent.
			Singleton.Instance.AddClientHandler(UIEventDefine.LifeRefreshRed, CheckLifeRedPoint);
			Singleton.Instance.AddClientHandler(UIEventDefine.MailRedPoint, CheckLifeAndMailRedPoint);
			Singleton.Instance.AddClientHandler<bool>(UIEventDefine.GuildHelpRed, CheckGuildRedPoint);
			Singleton.Instance.AddClientHandler(UIEventDefine.LimitedTaskClaimTask, TaskInfoUpdate);
			Singleton.Instance.AddClientHandler(UIEventDefine.HongBaoYuEChange, RefreshMoney);
		}
		
		public void RefreshMoney()
		{
			// The label shows the sum of the yuEhave and yuEshenHe item counts, passed through
			// UITool.GetHundredStr, with the 元 suffix; p1 lists the two counts separately for the
			// SDK log.
			hbCount.text = string.Format("{0}元", UITool.GetHundredStr(Bag.Inst.GetItemCount(EItemType.yuEhave) + Bag.Inst.GetItemCount(EItemType.yuEshenHe)));
			string p1 = UITool.GetHundredStr(Bag.Inst.GetItemCount(EItemType.yuEhave)).ToString() + "元;       " + UITool.GetHundredStr(Bag.Inst.GetItemCount(EItemType.yuEshenHe)).ToString() + "元";
			SDKLogUtil.getInstance().LogMoneyRemain("1", hbCount.text, p1);
		}
		
		private void OnTaskBtnClick(GameObject go)
		{
			if (NetworkState.IsNetReachable() == false)
			{
				SimpleTipPanel.Show(PackagedErrorCode.SIGN_BAD_SERVER_toString());
			}
			else
			{
				StageManager.getInstance().CurrentStage.UIManager.ShowUI((short)UIConst.StagePanelId.LimitedGameTaskPanel, null, UICollection.EUIParentType.MainUI);
			}
		}
		
		private void OnHbBtnClick(GameObject go)
		{
			// Offline, besides the tip, an active cash-out tutorial is removed and hbBtn's sorting
			// layer is restored.
			if (NetworkState.IsNetReachable() == false)
			{
				SimpleTipPanel.Show(PackagedErrorCode.SIGN_BAD_SERVER_toString());
				//有教学时结束教学cashout教学
				if (TutorialDataManager.currentTutorial != null && TutorialDataManager.currentTutorial is TutorialOnceMainPanelCashOut)
				{
					((TutorialOnceMainPanelCashOut)TutorialDataManager.currentTutorial).RemoveSelf();
					ExitTutorialState();
				}
			}
			else
			{
				Active_CashOut_Request request = new Active_CashOut_Request(ReceiveCashOutData);
				// The request's message payload is cast to the concrete CTS type so its field can
				// be set before sending.
				PHongBao.CTS_HongBao_Get_DangWei_MSG msg = (PHongBao.CTS_HongBao_Get_DangWei_MSG)request.baseMessage.MessageData;
				msg.NotUse = 1;
				MsgSender.Instance.Send(request, false);
				// The tutorial advances as soon as the request is sent, without waiting for the
				// reply.
				TutorialUtil.TryNext<TutorialOnceMainPanelCashOut>(1);
			}
		}
		
		/// <summary>
		/// Three outcomes: transport failure, server ErrorCode, or success showing CashOutPanel
		/// with msg.DangWei. msg.ErrorCode is read only after reason is OnSuccess, and both failure
		/// paths break the tutorial.
		/// </summary>
		private void ReceiveCashOutData(PHongBao.STC_HongBao_Get_DangWei_MSG msg, IxroLia.BackReason reason)
		{
			//收到红包金额可能为空，红包ErrorCode可能为红包领取额度超过上限
			if (reason != IxroLia.BackReason.OnSuccess)
			{
				SimpleTipPanel.Show(PackagedLanguage.Turntable_01_toString());
				TutorialUtil.TryBreak<TutorialOnceMainPanelCashOut>();
			}
			else if (msg.ErrorCode != 0)
			{
				UITool.ShowErrorTip(msg.ErrorCode);
				TutorialUtil.TryBreak<TutorialOnceMainPanelCashOut>();
			}
			else
			{
				LogicHandler.mUIManager.ShowUI((short)UIConst.StagePanelId.CashOutPanel, msg.DangWei, UICollection.EUIParentType.MainUI);
			}
		}
		
		/// <summary>
		/// Undoes RegisterEvent's subscriptions and also clears the sub-panel's own.
		/// </summary>
		public void RemoveEvent()
		{
			Singleton.Instance.RemoveClientHandler(UIEventDefine.LifeRefreshRed, CheckLifeRedPoint);
			Singleton.Instance.RemoveClientHandler(UIEventDefine.MailRedPoint, CheckLifeAndMailRedPoint);
			Singleton.Instance.RemoveClientHandler<bool>(UIEventDefine.GuildHelpRed, CheckGuildRedPoint);
			Singleton.Instance.RemoveClientHandler(UIEventDefine.LimitedTaskClaimTask, TaskInfoUpdate);
			Singleton.Instance.RemoveClientHandler(UIEventDefine.HongBaoYuEChange, RefreshMoney);
			funcs.RemoveEvent();
		}


		private void TaskInfoUpdate()
		{
			int cC = DBGameTaskMgr.Inst.GetClaminedTaskCount();
			int tC = DBGameTaskMgr.Inst.GetTotalTaskCount();
			// For example, 3 claimed of 10 total gives "3/10".
			taskInfo.text = cC + "/" + tC;
		}


		private void OnFuncsBtnClick(GameObject go)
		{
			funcs.Show();
		}

		private void OnEmailBtnClick(GameObject go)
		{
			if (NetworkState.IsNetReachable() == false)
			{
				SimpleTipPanel.Show(PackagedErrorCode.SIGN_BAD_SERVER_toString());
			}
			else
			{
				LogicHandler.mUIManager.ShowUI((short)UIConst.StagePanelId.EmailPanel, null, UICollection.EUIParentType.MainUI);
			}
		}


		private void OnShopBtnClick(GameObject go)
		{
			SingletonBase<ShopService>.Instance.OpenShopPanel();
		}

		private void OnTeamBtnClick(GameObject go)
		{
			// While any tutorial is active, the forced tutorial step is advanced before the team
			// panel opens.
			if (TutorialDataManager.currentTutorial != null)
			{
				TutorialPanel.Instance.tutorialForcePart.Next(null, false);
			}
			LogicHandler.mUIManager.ShowUI((short)UIConst.StagePanelId.TeamPanel, null, UICollection.EUIParentType.MainUI);
		}


		/// <summary>
		/// Subscribed to LifeRefreshRed; it reuses the combined check so the one badge covers both
		/// lives and mail.
		/// </summary>
		public void CheckLifeRedPoint()
		{
			CheckLifeAndMailRedPoint();
		}
		
		public void CheckLifeAndMailRedPoint()
		{
			int liveCount = DBCache.Inst.live.List.Count;
			int unreadcount = EmailUtil.GetRedPointMailCount();
			// Visible if lives exist and the life flag is unset, or any red-point mail exists.
			// Example: 2 lives, flagReadLife false, 0 mails gives visible.
			emailRed.SetActive((liveCount > 0 && EmailPanel.flagReadLife == false) || unreadcount > 0);
			// The flags are written only after visibility is decided, so this call used the
			// previous flagReadLife.
			EmailPanel.SetFlagReadMail(unreadcount <= 0);
			EmailPanel.SetFlagReadLife(liveCount <= 0);
		}

		public void CheckGuildRedPoint(bool active)
		{
			minGuildRed.SetActive(active);
		}

		/// <summary>
		/// Exposes the cash-out button's transform, such as for tutorial targeting.
		/// </summary>
		public Transform GetCashOutBtn()
		{
			return hbBtn.transform;
		}
		//进入教学模式，将hbBtn的Canvas改为比dialogcanvas高的层级
		public void EnterTutorialState()
		{
			hbBtn.GetComponent<Canvas>().sortingLayerName = "Tutorial";
		}
		//退出教学模式，将hbBtn的Canvas改回原层级
		public void ExitTutorialState()
		{
			// Also called from OnHbBtnClick when the cash-out tutorial is dropped offline.
			hbBtn.GetComponent<Canvas>().sortingLayerName = "BG";
		}
	} // public class MainBottomPanel : GameUIComponent
}// namespace IxroLia
