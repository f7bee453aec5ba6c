/*
 * Drives a HongBao popup that starts in a closed view and switches to an opened view with the
 * amount after a claim. OnShow takes a HongBaoParam, sets the tip from its ad type and hides the
 * look text when no ad is needed. Pressing open either shows an ad, whose completion comes back
 * through the ADRewardSuccessToUI event into OnAdComplate, or claims at once; both routes end in
 * HongBaoGetRequest, whose reply in OnHongBaoGet credits the Bag, switches views and raises
 * HongBaoSuccess. Tutorial steps are advanced at open, success and hide.
 */
using UnityEngine;
using UnityEngine.UI;
using POthers;
using PHongBao;
using System.Collections.Generic;

namespace IxroLia
{
    public class HongBaoPanel : BaseUIPanel
    {
        private HongBaoParam args;
        private GameObject openBtn;
        private GameObject notOpenGO;
        private GameObject openGO;
        private Text tipText;
        private Text moneyText;
        private Text yuEText;
        private Text lookText;
        private Image closeBtn;

        public HongBaoPanel()
        {
        }

        protected override void OnInit()
        {
            base.OnInit();
            openBtn = this.GetGameObjectByPath("root/notOpen/openBtn");
            EventTriggerListener.BindClicked(openBtn, ClickOpenBtn);

            closeBtn = this.GetUIComponentByPath<Image>("root/closeBtn");
            EventTriggerListener.BindClicked(closeBtn.gameObject, ClickCloseBtn);

            notOpenGO = this.GetGameObjectByPath("root/notOpen");
            notOpenGO.SetActive(true);
            openGO = this.GetGameObjectByPath("root/open");
            openGO.SetActive(false);

            moneyText = this.GetUIComponentByPath<Text>("root/open/moneyText");
            yuEText = this.GetUIComponentByPath<Text>("root/open/yuEText");
            lookText = this.GetUIComponentByPath<Text>("root/notOpen/lookText");
            tipText = this.GetUIComponentByPath<Text>("root/tip");

            // Registered in OnInit rather than OnShow, so it can fire while the panel is hidden;
            // OnAdComplate guards against that with isOpenStatus.
            Singleton.Instance.AddClientHandler<EADType>(UIEventDefine.ADRewardSuccessToUI, OnAdComplate);
        }

        private void OnAdComplate(EADType index)
        {
            if (!isOpenStatus)
            {
                return;
            }
            Debug.Log("--------------------------OnAdComplate() " + index);
            // Other ad types share the same event, so only a reward whose type matches
            // args.adIndex starts the claim.
            if (args.adIndex == index)
            {
                HongBaoGetRequest();
                SDKLogUtil.getInstance().LogAdvertisement(((int)args.adIndex).ToString(), "", "1", "", "");
            }
        }

        protected override void OnShow(object param = null)
        {
            base.OnShow();

            // Each show resets to the closed view, since a previous claim leaves the opened view
            // active.
            notOpenGO.SetActive(true);
            openGO.SetActive(false);

            // param has to be a HongBaoParam: it is cast directly and read on the next line.
            args = (HongBaoParam)param;
            lookText.gameObject.SetActive(args.needAd);

            SetTip();

            if (args.adIndex == EADType.GameAdpass)
            {
                if (TutorialDataManager.NeedTutorialOnce(ETutorialOnceType.FinishLevelHongBao))
                {
                    TutorialDataManager.GetTutorialForOnce(ETutorialOnceType.FinishLevelHongBao);
                    TutorialDataManager.currentTutorial.Next(null, false);
                }
            }
        }

        private void SetTip()
        {
            switch (args.adIndex)
            {
                case EADType.GameAdnorElement:
                    tipText.text = PackagedLanguage.HongBao_2_toString();
                    break;
                case EADType.GameAddis:
                    tipText.text = PackagedLanguage.HongBao_1_toString();
                    break;
                case EADType.GameAdpass:
                    tipText.text = PackagedLanguage.HongBao_3_toString();
                    break;
                // Ad types without a tip of their own get an empty string.
                default:
                    tipText.text = "";
                    break;
            }
        }

        private void ClickOpenBtn(GameObject go)
        {
            TutorialUtil.TryNext<TutorialOnceFinishLevelHongBao>(1);

            if (args.needAd)
            {
                // With an ad, the claim is not sent here; it waits for the matching reward event
                // in OnAdComplate.
                SDKUtil.ShowAD(args.adIndex);
                SDKLogUtil.getInstance().LogAdvertisement(((int)args.adIndex).ToString(), "", "0", "", "");
            }
            else
            {
                HongBaoGetRequest();
            }
        }

        private void ClickCloseBtn(GameObject go)
        {
            mUIManager.HideUI(mUIId, UICollection.EUIParentType.UICanvas);
        }

        private void RefreshUI(int money)
        {
            openGO.SetActive(true);
            notOpenGO.SetActive(false);

            moneyText.text = string.Format("{0}元", UITool.GetHundredStr(money));

            // OnHongBaoGet adds the money to yuEshenHe before calling this, so the balance already
            // includes the new claim: with yuEhave 300, yuEshenHe 0 and money 50, the text is
            // built from 350.
            int yuE = Bag.Inst.GetItemCount(EItemType.yuEhave) + Bag.Inst.GetItemCount(EItemType.yuEshenHe);
            yuEText.text = string.Format("余额：{0}元", UITool.GetHundredStr(yuE));
        }

        public void HongBaoGetRequest()
        {
            Debug.Log("--------------------------HongBaoGetRequest() ");
            HongBaoGetRequest req = new HongBaoGetRequest(OnHongBaoGet);
            // The request's message object is filled in place after construction and before Send;
            // paramList entries are appended in order.
            CTS_HongBao_Get_MSG msg = (CTS_HongBao_Get_MSG)req.baseMessage.MessageData;
            msg.Type = args.hbType;
            if (args.paramList != null)
            {
                for (int i = 0, length = args.paramList.Count; i < length; i++)
                {
                    msg.Params.Add(args.paramList[i]);
                }
            }
            
            MsgSender.Instance.Send(req);
        }

        private void OnHongBaoGet(STC_HongBao_Get_MSG msg, BackReason reason)
        {
            Debug.Log("--------------------------OnHongBaoGet() reason:" + reason);
            if (reason == BackReason.OnSuccess)
            {
                Debug.Log("--------------------------OnHongBaoGet() " + msg.ErrorCode + " Money:" + msg.Money);
                if (msg.ErrorCode == 0)
                {
                    // A successful reply with zero money closes the panel; a nonzero ErrorCode
                    // does nothing, leaving the closed view shown.
                    if (msg.Money == 0)
                    {
                        ClickCloseBtn(null);
                    }
                    else
                    {
                        Bag.Inst.AddItemCount(EItemType.yuEshenHe, msg.Money);

                        RefreshUI(msg.Money);

                        Singleton.Instance.TriggerHandler<HongBaoParam>(UIEventDefine.HongBaoSuccess, args);
                        TutorialUtil.TryNext<TutorialOnceFinishLevelHongBao>(2);
                        TutorialUtil.TryNext<TutorialOnceLimitedTask>(2);
                        SDKLogUtil.getInstance().LogAdvertisement(((int)args.adIndex).ToString(), "", "2", "", "");
                    }
                }
            }
            else
            {
                // Any reason other than OnSuccess shows a general tip and keeps the panel open.
                SimpleTipPanel.Show(PackagedLanguage.GeneralTips_01_toString());
            }
        }

        public Transform GetOpenBtn()
        {
            return openBtn.transform;
        }

        public Transform GetClosedBtn()
        {
            return closeBtn.transform;
        }

        protected override void OnHide()
        {
            // Hiding advances the HongBao tutorial to step 3 and breaks the limited-task tutorial,
            // whether or not a claim happened.
            TutorialUtil.TryNext<TutorialOnceFinishLevelHongBao>(3);
            TutorialUtil.TryBreak<TutorialOnceLimitedTask>();
            base.OnHide();
        }
    }

    public class HongBaoParam
    {
        public EADType adIndex;
        public HongBaoType hbType;
        public List<int> paramList;
        public bool needAd;
        /// <summary>
        /// By default there are no params, and an ad is required before claiming.
        /// </summary>
        public HongBaoParam(EADType adIndex, HongBaoType hbType, List<int> paramList = null, bool needAd = true)
        {
            this.adIndex = adIndex;
            this.hbType = hbType;
            this.paramList = paramList;
            this.needAd = needAd;
        }
    }
}
