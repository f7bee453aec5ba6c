/*
 * Manages the daily ad-based life refill for the life panel, through static state shared by every
 * panel instance. RequestUI asks the server how many refills remain, stores the answer in adNum
 * and pushes it to the panel; offline, it only re-shows the cached count. ShowAD checks the
 * network, the remaining count and whether lives are already full (asking for confirmation in that
 * case) before playing the ad. When the ad-reward event arrives, through the handler the panel
 * registers, the count is lowered, lives are refilled and the panel may be closed.
 */
using POthers;

namespace IxroLia
{
    public class BodyStrengthAdMediator
    {
        /// <summary>
        /// Cached count of remaining ad refills. It stays 0 until a successful server reply, so
        /// ShowAD refuses until then.
        /// </summary>
        public static int adNum = 0;
        /// <summary>
        /// Looked up again on every use; callers rely on the panel existing in the current stage's
        /// UIManager.
        /// </summary>
        static BodyStrengthPanel Panel
        {
            get
            {
                return ((BodyStrengthPanel)StageManager.getInstance().CurrentStage.UIManager.GetUIPanel((int)UIConst.StagePanelId.BodyStrengthPanel, UICollection.EUIParentType.UICanvas));
            }
        }

        static void SetAndRefresh(int num)
        {
            adNum = num;
            Panel.RefreshAdCi(num);
        }

        static void OnlyRefresh()
        {
            Panel.RefreshAdCi(adNum);
        }

        public static void RequestUI()
        {
            // Offline, no request is sent and the panel shows the last cached count.
            if (!NetworkState.IsNetReachable())
            {
                OnlyRefresh();
                return;
            }
            AdTiliInfoRequest request = new AdTiliInfoRequest(OnAdTiliInfoRequestCallback);
            CTS_AD_TILI_INFO_MSG msg = (CTS_AD_TILI_INFO_MSG)request.baseMessage.MessageData;
            msg.NotNull = 1;
            NetSender.Instance.Send(request);
        }

        static void OnAdTiliInfoRequestCallback(STC_AD_TILI_INFO_RESULT_MSG msg, BackReason reason)
        {
            // A failed reply leaves adNum and the panel unchanged.
            if (reason != BackReason.OnSuccess)
                return;
            SetAndRefresh(msg.Times);
        }

        public static void ShowAD()
        {
            if (!NetworkState.IsNetReachable())
            {
                SimpleTipPanel.Show(PackagedLanguage.GeneralTips_01_toString());
                return;
            }
            if (adNum <= 0)
            {
                SimpleTipPanel.Show(PackagedErrorCode.AD_TILI_NUM_ERROR_toString());
                return;
            }
            else if(LifeHelper.Instance.IsCountMax())
            {
                // The confirmation box goes on UICanvas in LEVEL2_STAGE and on HUDCanvas in any
                // other stage.
                var UIType = (StageManager.getInstance().CurrentStage.stageId == StageManager.LEVEL2_STAGE ? UICollection.EUIParentType.UICanvas : UICollection.EUIParentType.HUDCanvas);
                BoxTipPanel BoxTipPanel = StageManager.getInstance().CurrentStage.UIManager.ShowUI((int)UIConst.StagePanelId.BoxTipPanel, null, UIType) as BoxTipPanel;
                // Only confirming plays the ad; the second callback is null, so cancelling does
                // nothing.
                BoxTipPanel.Refresh(BoxTipPanel.EBoxTipType.TwoBtn, PackagedLanguage.AD_Life_Tip_toString(), delegate ()
                {
                    ShowAD_Internal();
                },null, "");
                BoxTipPanel.SetBtnText("base_btn_txt_qx", "base_btn_txt_qd", "");
            }
            else
            {
                ShowAD_Internal();
            }
           
        }

        static void ShowAD_Internal()
        {
            // A second network check through ADManager, made both on the direct path and after
            // confirmation.
            if (ADManager.Instance.CheckNet())
            {
                SDKUtil.ShowAD(EADType.FullTili);
                // The third log argument is "0" when the ad is requested, and "1" and "2" before
                // and after the reward in OnADPlayCompleted.
                SDKLogUtil.getInstance().LogAdvertisement(((int)EADType.FullTili).ToString(), "", "0", "", "");
            }
        }

        public static void RegistEvents()
        {
            Singleton.Instance.AddClientHandler<EADType>(UIEventDefine.ADRewardSuccessToUI, OnADPlayCompleted);
        }

        public static void RemoveEvents()
        {
            Singleton.Instance.RemoveClientHandler<EADType>(UIEventDefine.ADRewardSuccessToUI, OnADPlayCompleted);
        }

        /// <summary>
        /// Reacts only to FullTili rewards; other ad types reaching this event are ignored.
        /// </summary>
        static void OnADPlayCompleted(EADType adType)
        {
            
            if(adType == EADType.FullTili)
            {
                // If the network is gone when the reward arrives, the count is not lowered and
                // lives are not refilled.
                if (!NetworkState.IsNetReachable())
                {
                    SimpleTipPanel.Show(PackagedLanguage.GeneralTips_01_toString());
                    return;
                }
                SDKLogUtil.getInstance().LogAdvertisement(((int)EADType.FullTili).ToString(), "", "1", "", "");

                // Only the local count changes here; the next successful RequestUI overwrites it
                // with the server's value.
                --adNum;
                Panel.RefreshAdCi(adNum);

                LifeHelper.Instance.Refill(PackagedParam.LifeInitValue(), "AdAddLife");
                var Stage = StageManager.getInstance().CurrentStage;
                // The panel is closed after the refill only in the GAMEPLAY stage; elsewhere it
                // stays open and shows the new count.
                if (Stage.stageId == StageManager.GAMEPLAY)
                {
                    Stage.UIManager.HideUI((int)UIConst.StagePanelId.BodyStrengthPanel, UICollection.EUIParentType.UICanvas);
                }
                SDKLogUtil.getInstance().LogAdvertisement(((int)EADType.FullTili).ToString(), "", "2", "", "");
            }
        }
    }
}
