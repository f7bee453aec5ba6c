/*
 * Popup for the weekly sign-in. OnInit builds seven items (six in the grid and day 7 on its own)
 * with config ids 1 to 7, binds the claim, ad-claim and close buttons, and registers event
 * handlers. OnShow and both refresh events redraw the buttons and item states from WeekSignData. A
 * normal claim is sent at once, while the doubled claim is sent only when an ad reward of type
 * WeekSign arrives. A callback set with OnSetAction runs once when the panel hides.
 */
using System;
using System.Collections.Generic;
using IxroLia.UIComponent;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class WeekSignPanel : BaseUIPanel
    {
        /// <summary>
        /// List index i holds day i+1, with day 7 added last.
        /// </summary>
        List<WeekSignItem> m_Items;
        /// <summary>
        /// 领取奖励
        /// </summary>
        private Button m_GetBtn;
        private Button m_Get_Advertising_Btn;
        private GameObject m_AlreadyGet;

        private Action m_Action;

        protected override void OnInit()
        {
            InitLayout();
            RegistUIEvent();
        }

        protected void InitLayout()
        {
            m_Items = new List<WeekSignItem>();
            for (int i = 1; i <= 6; i++)
            {
                WeekSignItem item = Make<WeekSignItem>("Bg/Grid/SignItem" + i.ToString());
                m_Items.Add(item);
                item.OnUpdateItem(i);
            }

            // Day 7 lives under a separate path but is appended after the grid items, so index 6
            // still means day 7.
            WeekSignItem item7 = Make<WeekSignItem>("Bg/LastSign/SignItem7");
            m_Items.Add(item7);
            item7.OnUpdateItem(7);

            GameObject buyBtn = GetGameObjectByPath("Bg/btnState/canGet");
            GameObject adBtn = GetGameObjectByPath("Bg/btnState2/canGet");
            GameObject closeBtn = GetGameObjectByPath("Bg/btnClose");
            m_AlreadyGet = GetGameObjectByPath("Bg/AlreadyGet");

            m_GetBtn = EventTriggerListener.BindClicked(buyBtn, OnGetAward);
            m_Get_Advertising_Btn = EventTriggerListener.BindClicked(adBtn, OnGetAdvertisingAward);
            EventTriggerListener.BindClicked(closeBtn, OnCloseBtn);
        }

        private void OnCloseBtn(GameObject go)
        {
            mUIManager.HideUI(mUIId, UICollection.EUIParentType.UICanvas);
        }

        private void OnGetAward(GameObject go)
        {
            WeekSignData signData = ActivityManager.Instance.GetData<WeekSignData>();
            signData.RequestGetAward(false);
        }

        /// <summary>
        /// Only starts the ad and logs it. The claim waits for OnAdFinish, and nothing is sent when
        /// the network check fails.
        /// </summary>
        private void OnGetAdvertisingAward(GameObject go)
        {
            if (!ADManager.Instance.CheckNet())
            {
                return;
            }
            SDKUtil.ShowAD(POthers.EADType.WeekSign);
            int day = ActivityManager.Instance.GetData<WeekSignData>().signIndex;
            SDKLogUtil.getInstance().LogAdvertisement(1.ToString(), day.ToString(), "0", "", "");
        }

        /// <summary>
        /// Ad rewards of other types are ignored.
        /// </summary>
        private void OnAdFinish(POthers.EADType obj)
        {
            if (obj == POthers.EADType.WeekSign)
            {
                WeekSignData signData = ActivityManager.Instance.GetData<WeekSignData>();
                signData.RequestGetAward(true);

                int day = ActivityManager.Instance.GetData<WeekSignData>().signIndex;
                SDKLogUtil.getInstance().LogAdvertisement(1.ToString(), day.ToString(), "1", "", "");
            }
        }

        protected void RegistUIEvent()
        {
            Singleton.Instance.AddClientHandler(UIEventDefine.SignWeekFresh, OnFreshPanel);
            Singleton.Instance.AddClientHandler(UIEventDefine.RefreshWeekSignBtn, OnFreshPanel);
            Singleton.Instance.AddClientHandler<POthers.EADType>(UIEventDefine.ADRewardSuccessToUI, OnAdFinish);
        }

        /// <summary>
        /// Redraws from WeekSignData; item states depend only on signIndex. For example, signIndex
        /// 3 marks items 0 and 1 claimed, item 2 claimable and items 3 to 6 not yet due.
        /// </summary>
        private void OnFreshPanel()
        {
            WeekSignData data = ActivityManager.Instance.GetData<WeekSignData>();
            // Both claim buttons show exactly when an award is claimable, and the AlreadyGet view
            // shows otherwise.
            m_GetBtn.gameObject.SetActive(data.canGetAward);
            m_Get_Advertising_Btn.gameObject.SetActive(data.canGetAward);
            m_AlreadyGet.SetActive(!data.canGetAward);

            int signState = 0;
            for (int i = 0; i < m_Items.Count; i++)
            {
                if (i < data.signIndex - 1)
                {
                    signState = WeekSignItem.ITEM_AW_GET;
                }
                else if (i == data.signIndex - 1)
                {
                    signState = WeekSignItem.ITEM_CAN_GET;
                }
                else
                {
                    signState = WeekSignItem.ITEM_CAN_UN_GET;
                }
                m_Items[i].SetStatusShow(signState);

            }
        }

        public void OnSetAction(Action action)
        {
            m_Action = action;
        }

        protected override void OnShow(object param = null)
        {
            base.OnShow();
            OnFreshPanel();
        }

        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }

        protected override void OnHide()
        {
            // The callback is cleared after it runs, so each OnSetAction fires once.
            // WeekSignAnimation finishes its step through it.
            if (m_Action != null)
            {
                m_Action();
                m_Action = null;
            }
            base.OnHide();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
