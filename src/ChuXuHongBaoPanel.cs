/*
 * Runs a savings-pig reward panel whose balance is the cunQianGuan item count kept in hundredths,
 * so a count of 1250 shows as 12.5. OnShow picks one of two layouts. On StageManager.LEVEL2_STAGE
 * the main layout shows the balance and a withdraw button; on any other stage the game layout runs
 * a two-step claim. A claim either sends HongBaoGetRequest at once or first shows an ad and waits
 * for the ADRewardSuccessToUI event, and the reply adds to the item and switches to the result
 * step. The withdraw path sends its own request, and that reply subtracts from the item.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class ChuXuHongBaoPanel:BaseUIPanel
    {
        private UnityEngine.UI.Text helfDes;
        private UnityEngine.UI.Image helpBlackBtn;
        private UnityEngine.UI.Image helpCloseBtn;
        private GameObject helpPanel;
        private GameObject m_CloseBtn;
        private GameObject m_Mask;

        private GameObject m_Full;

        private GameObject m_GameBackBtn;
        private GameObject m_GameContainer;
        private UnityEngine.UI.Text m_GameGain;
        private GameObject m_GameGetBtn;
        private UnityEngine.UI.Image m_MainGetImg;
        private UnityEngine.UI.Text m_GamePromptTxt;
        private UnityEngine.UI.Text m_GamePromptTxt2;
        private UnityEngine.UI.Text m_GamePromptTxt2_2;
        private UnityEngine.UI.Text m_GameRemainMoney;

        private GameObject m_GameStep1;
        private GameObject m_GameStep2;
        private GameObject m_HelpBtn;
        private GameObject m_MainContainer;
        private GameObject m_MainGetBtn;
        private UnityEngine.UI.Text m_MainPromptTxt;
        private UnityEngine.UI.Text m_MainRemainTxt;
        /// <summary>
        /// Claim settings passed to OnShow, and kept across shows when OnShow gets null. The claim
        /// button, the ad callback and the request builder all read them.
        /// </summary>
        private HongBaoParam m_Param;
        private Transform m_PigTransform;
        /// <summary>
        /// Pig image positions: y 61 under the game layout and y 100 under the main layout.
        /// RefreshGame and RefreshMain apply them.
        /// </summary>
        private readonly Vector3 m_PigGamePos=new Vector3(0f,61f,0f);
        private readonly Vector3 m_PigMainPos=new Vector3(0f,100f,0f);
        public ChuXuHongBaoPanel()
        {
        }
        /// <summary>
        /// All nodes are looked up before the ad and balance events are registered, because those
        /// handlers write to the looked-up texts and images.
        /// </summary>
        protected override void OnInit()
        {
            InitLayout();
            RegistUIEvent();
        }
        protected void InitLayout()
        {
            m_PigTransform = GetUIComponentByPath<Transform>("root/Img");
            m_Full = GetGameObjectByPath("root/Img/Full");
            m_GameContainer = GetGameObjectByPath("root/GameContainer");
            m_MainContainer = GetGameObjectByPath("root/MainContainer");
            m_GameStep1 = GetGameObjectByPath("root/GameContainer/GetContainer");
            m_GameStep2 = GetGameObjectByPath("root/GameContainer/BackContainer");
            m_GamePromptTxt = GetUIComponentByPath<UnityEngine.UI.Text>("root/GameContainer/GetContainer/Prompt");
            m_GamePromptTxt2 = GetUIComponentByPath<UnityEngine.UI.Text>("root/GameContainer/GetContainer/Prompt2");
            m_GameGain = GetUIComponentByPath<UnityEngine.UI.Text>("root/GameContainer/BackContainer/Money");
            m_GameRemainMoney = GetUIComponentByPath<UnityEngine.UI.Text>("root/GameContainer/BackContainer/RemainMoney");
            m_GamePromptTxt2_2 = GetUIComponentByPath<UnityEngine.UI.Text>("root/GameContainer/BackContainer/Prompt2");
            m_MainRemainTxt = GetUIComponentByPath<UnityEngine.UI.Text>("root/MainContainer/Prompt");
            m_MainPromptTxt = GetUIComponentByPath<UnityEngine.UI.Text>("root/MainContainer/Prompt2");

            m_GameGetBtn = GetGameObjectByPath("root/GameContainer/GetContainer/GetBtn");
            m_GameBackBtn = GetGameObjectByPath("root/GameContainer/BackContainer/BackBtn");
            m_MainGetBtn = GetGameObjectByPath("root/MainContainer/GetBtn");
            m_MainGetImg = GetUIComponentByPath<UnityEngine.UI.Image>("root/MainContainer/GetBtn");
            m_HelpBtn = GetGameObjectByPath("root/MainContainer/Help");
            m_CloseBtn = GetGameObjectByPath("root/Close");
            m_Mask = GetGameObjectByPath("Mask");
            helpPanel = this.GetGameObjectByPath("root/helpPanel");
            helpCloseBtn = this.GetUIComponentByPath<UnityEngine.UI.Image>("root/helpPanel/bg/closedBtn");
            helpBlackBtn = this.GetUIComponentByPath<UnityEngine.UI.Image>("root/helpPanel/blackbg");
            helfDes = this.GetUIComponentByPath<UnityEngine.UI.Text>("root/helpPanel/Scroll View/text");
            // The game back button, the top close button and the mask all close the whole panel.
            // The help panel's close button and its dark backdrop only hide the help panel.
            EventTriggerListener.BindClicked(m_GameGetBtn, OnGameGetBtnClicked);
            EventTriggerListener.BindClicked(m_GameBackBtn, OnCloseBtnClicked);
            EventTriggerListener.BindClicked(m_MainGetBtn, OnMainGetBtnClicked);
            EventTriggerListener.BindClicked(m_HelpBtn, OnHelpBtnClicked);
            EventTriggerListener.BindClicked(m_CloseBtn, OnCloseBtnClicked);
            EventTriggerListener.BindClicked(m_Mask, OnCloseBtnClicked);
            EventTriggerListener.BindClicked(helpCloseBtn.gameObject, OnHelpClose);
            EventTriggerListener.BindClicked(helpBlackBtn.gameObject, OnHelpClose);
        }

        private void OnGameGetBtnClicked(GameObject go)
        {
            // When an ad is required, the claim request is not sent here; OnAdComplate sends it
            // once the matching ad reward event arrives. Status "0" logs that the ad was shown.
            if (m_Param.needAd)
            {
                SDKUtil.ShowAD(m_Param.adIndex);
                SDKLogUtil.getInstance().LogAdvertisement(((int)m_Param.adIndex).ToString(), "", "0", "", "");
            }
            else
            {
                HongBaoGetRequest();
            }
        }

        private void OnMainGetBtnClicked(GameObject go)
        {
            // Balance and threshold are in display units. The item count is in hundredths, and the
            // max param is divided by 100 with integer division, so a max of 2050 gives 20. A
            // count of 1250 gives a balance of 12.5, which is below 20, so the not-enough tip
            // names 20.
            double num = Bag.Inst.GetItemCount(EItemType.cunQianGuan)*0.01;
            int num2 = PackagedParam.HONG_BAO_CUN_QIAN_GUAN_MAX()/100;
            if (num >= num2)
            {
                // The withdraw request is sent only when the network is reachable; otherwise a
                // general tip shows and nothing changes.
                if (NetworkState.IsNetReachable())
                {
                    CunQianGuanGetRequest cunQianGuanGetRequest = new CunQianGuanGetRequest(OnCunQianCallBack);
                    PHongBao.CTS_HongBao_Get_CunQianGuan_MSG cTS_HongBao_Get_CunQianGuan_MSG =
                        (PHongBao.CTS_HongBao_Get_CunQianGuan_MSG) cunQianGuanGetRequest.baseMessage.MessageData;
                    cTS_HongBao_Get_CunQianGuan_MSG.NotUse = 1;
                    MsgSender.Instance.Send(cunQianGuanGetRequest, false);
                }
                else
                {
                    SimpleTipPanel.Show(PackagedLanguage.GeneralTips_01_toString());
                }
            }
            else
            {
                SimpleTipPanel.Show(string.Format(PackagedLanguage.Cash_Not_Enough_toString(), num2 + ""));
            }
            // Logged on every press at level 2, whichever branch ran above.
            int num3 = LevelManager.Instance.CurLevel;
            if (num3 == 2)
            {
                SDKLogUtil.getInstance().LogGuide("Level", num3+"", "5");
            }
        }

        private void OnCunQianCallBack(PHongBao.STC_HongBao_Get_CunQianGuan_MSG msg)
        {
            // A non-zero error shows its tip and returns before the tutorial step, so the tutorial
            // only advances on an error-free reply.
            if (msg.ErrorCode != 0)
            {
                UITool.ShowErrorTip(msg.ErrorCode);
                return;
            }
            // Money uses the same hundredths unit as the item count. Zero means nothing was paid
            // out, so the item count is left alone.
            if (msg.Money == 0)
            {
                SimpleTipPanel.Show(PackagedLanguage.Cash_CashOutEvent_toString());
            }
            else
            {
                Bag.Inst.ReduceItemCount(EItemType.cunQianGuan, msg.Money);
                // Asks the service for the updated balance after the local deduction.
                SingletonBase<HongBaoService>.Instance.SendHongBaoGetYuERequest(null);
                SimpleTipPanel.Show(PackagedLanguage.Cash_Get_Success_toString());
            }
            // Reached for both zero and non-zero payouts.
            TutorialUtil.TryNext<TutorialOnceElementHongBao>(2);
        }

        private void OnHelpBtnClicked(GameObject go)
        {
            helpPanel.SetActive(true);
            helfDes.text = PackagedLanguage.Cash_SaveMoney_Play_Help_Info_toString();
        }

        private void OnHelpClose(GameObject go)
        {
            helpPanel.SetActive(false);
        }

        private void OnCloseBtnClicked(GameObject go)
        {
            this.mUIManager.HideUI(this.mUIId, UICollection.EUIParentType.UICanvas);
        }

        protected void RegistUIEvent()
        {
            // Registered from OnInit. The ad handler filters by m_Param, so reward events for
            // other ads are ignored.
            Singleton.Instance.AddClientHandler<POthers.EADType>(UIEventDefine.ADRewardSuccessToUI, OnAdComplate);
            Singleton.Instance.AddClientHandler(UIEventDefine.CunQianUpdate, OnCunqianUpdate);
        }

        private void OnCunqianUpdate()
        {
            // Only the main layout shows the balance, so it is refreshed only on the level-2
            // stage; the full marker updates in both layouts.
            if (StageManager.getInstance().CurrentStage.stageId == StageManager.LEVEL2_STAGE)
            {
                RefreshMain();
            }
            ReFreshStatus();
        }

        private void OnAdComplate(POthers.EADType obj)
        {
            // An ad event that arrives before any OnShow has supplied a parameter is ignored.
            if(m_Param==null)
            {
                return;
            }
            // Only the ad type this claim asked for triggers the request, which is then logged
            // with status "1".
            if (m_Param.adIndex == obj)
            {
                HongBaoGetRequest();
                SDKLogUtil.getInstance().LogAdvertisement(((int)m_Param.adIndex).ToString(), "", "1", "", "");
            }
        }

        public void HongBaoGetRequest()
        {
            Logger.LogYellow("--------------------------HongBaoGetRequest() ");
            HongBaoGetRequest hongBaoGetRequest = new HongBaoGetRequest(OnHongBaoGet);
            PHongBao.CTS_HongBao_Get_MSG cTS_HongBao_Get_MSG =
                (PHongBao.CTS_HongBao_Get_MSG) hongBaoGetRequest.baseMessage.MessageData;
            // Copies the claim type and then each extra parameter in order. A null paramList sends
            // the type alone.
            cTS_HongBao_Get_MSG.Type = m_Param.hbType;
            if (m_Param.paramList != null)
            {
                int count = m_Param.paramList.Count;
                for (int i = 0; i < count; i++)
                {
                    cTS_HongBao_Get_MSG.Params.Add(m_Param.paramList[i]);
                }
            }
            MsgSender.Instance.Send(hongBaoGetRequest, false);
        }

        private void OnHongBaoGet(PHongBao.STC_HongBao_Get_MSG msg, BackReason reason)
        {
            Logger.LogYellow("--------------------------OnHongBaoGet() reason:" + reason);

            // A failed send shows the general network tip. A delivered reply with a non-zero
            // ErrorCode changes nothing on screen.
            if (reason == BackReason.OnSuccess)
            {
                Logger.LogYellow("--------------------------OnHongBaoGet() " + msg.ErrorCode+" Money:"+msg.Money);
                if ((int) msg.ErrorCode == 0)
                {
                    // The gain is added before the balance is read, so the remaining text and the
                    // full check include it. Example: a count of 1900 plus Money 150 gives 2050, a
                    // balance of 20.5, which reaches a threshold of 20 and swaps in the over-money
                    // prompt.
                    Bag.Inst.AddItemCount(EItemType.cunQianGuan, msg.Money);
                    int num = PackagedParam.HONG_BAO_CUN_QIAN_GUAN_MAX()/100;
                    double num2 = Bag.Inst.GetItemCount(EItemType.cunQianGuan)*0.01;
                    m_GameStep1.SetActive(false);
                    m_GameStep2.SetActive(true);
                    if (num2 >= num)
                    {
                        m_GamePromptTxt2_2.text = PackagedLanguage.Cash_OverMoney_toString();
                    }
                    m_GameRemainMoney.text = string.Format(PackagedLanguage.Cash_Remain_Money_toString(),
                        (num2 > 0.0) ? num2.ToString() : "0");
                    m_GameGain.text = string.Format(PackagedLanguage.Cash_Gain_toString(), msg.Money*0.01);
                    // Other listeners get the same m_Param that made the claim. For ad claims,
                    // status "2" is logged after that.
                    Singleton.Instance.TriggerHandler(UIEventDefine.HongBaoSuccess, m_Param);
                    if (m_Param.needAd)
                    {
                        SDKLogUtil.getInstance().LogAdvertisement(((int)m_Param.adIndex).ToString(), "", "2", "", "");
                    }
                }
            }
            else
            {
                SimpleTipPanel.Show(PackagedLanguage.GeneralTips_01_toString());
            }
        }

        protected override void OnShow(object param = null)
        {
            // A null param keeps the previous m_Param, so the ad prompt visibility also stays as
            // it was last set.
            if (param != null)
            {
                m_Param = (HongBaoParam) param;
                m_GamePromptTxt.gameObject.SetActive(m_Param.needAd);
            }
            // The stage decides the layout. ReFreshStatus runs after either branch so the full
            // marker matches the current balance.
            if (StageManager.getInstance().CurrentStage.stageId == StageManager.LEVEL2_STAGE)
            {
                RefreshMain();
            }
            else
            {
                RefreshGame();
            }
            ReFreshStatus();
            // Guide step "4" is logged on each show at level 2, and the panel-open operation is
            // logged on every show.
            int num = LevelManager.Instance.CurLevel;
            if (num == 2)
            {
                SDKLogUtil.getInstance().LogGuide("Level", num+"", "4");
            }
            SDKLogUtil.getInstance().LogUserOperate("panel", 13, "1");
        }

        private void RefreshGame()
        {
            // Every time the game layout is shown it resets to the first step, so the result of
            // the previous claim is hidden again.
            m_GameContainer.SetActive(true);
            m_MainContainer.SetActive(false);
            m_GameStep1.SetActive(true);
            m_GameStep2.SetActive(false);
            m_PigTransform.localPosition = m_PigGamePos;
            int num = PackagedParam.HONG_BAO_CUN_QIAN_GUAN_MAX()/100;
            m_GamePromptTxt.text = PackagedLanguage.Cash_Watch_toString();
            m_GamePromptTxt2.text = string.Format(PackagedLanguage.Cash_Info_toString(), num);
            // OnHongBaoGet overwrites this with the over-money prompt once the balance reaches the
            // threshold, and the next RefreshGame restores it.
            m_GamePromptTxt2_2.text = string.Format(PackagedLanguage.Cash_CanGetInfo_toString(), num);
        }

        private void RefreshMain()
        {
            m_GameContainer.SetActive(false);
            m_MainContainer.SetActive(true);
            m_PigTransform.localPosition = m_PigMainPos;
            double num = Bag.Inst.GetItemCount(EItemType.cunQianGuan)*0.01;
            int num2 = PackagedParam.HONG_BAO_CUN_QIAN_GUAN_MAX()/100;
            m_MainRemainTxt.text = string.Format(PackagedLanguage.Cash_Remain_Money_toString(), num);
            // The button uses the lv01 sprite when withdrawal is possible and the hui01 sprite
            // otherwise. The click handler still checks the balance on its own.
            if (num >= num2)
            {
                m_MainPromptTxt.text = string.Format(PackagedLanguage.Cash_Main_CanGetInfo_toString(), num2);
                UITool.ChangeImage(m_MainGetImg, "base_btn_lv01");
            }
            else
            {
                m_MainPromptTxt.text = string.Format(PackagedLanguage.Cash_CanGetInfo_toString(), num2);
                UITool.ChangeImage(m_MainGetImg, "base_btn_hui01");
            }
        }

        private void ReFreshStatus()
        {
            double num = Bag.Inst.GetItemCount(EItemType.cunQianGuan)*0.01;
            int num2 = PackagedParam.HONG_BAO_CUN_QIAN_GUAN_MAX()/100;
            // Shows the full marker on the pig once the balance reaches the threshold, in either
            // layout.
            m_Full.SetActive(num >= num2);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        protected override void OnHide()
        {
            // Any running hong bao tutorial is broken off before the base hide, and then the
            // panel-close operation is logged.
            TutorialUtil.TryBreak<TutorialOnceElementHongBao>();
            base.OnHide();
            SDKLogUtil.getInstance().LogUserOperate("panel", 13, "2");
        }
    }
}
