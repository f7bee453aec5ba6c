/*
 * Pop-up panel that shows the player's lives, the time left on infinite lives or until a full
 * refill, and the ad-refill button. OnInit caches the child widgets once and binds the close and
 * ad buttons plus the mediator's reward handler, which OnDestroy removes again. Each OnShow
 * refreshes the timers and asks BodyStrengthAdMediator for the remaining ad count, which comes
 * back through RefreshAdCi. While shown, OnFrameUpdate redraws the life and timer texts about once
 * a second.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class BodyStrengthPanel : BaseUIPanel
    {
        private Button closedButton;
        private Text lifeCount;
        private Text fullDes;
        private Text lifeRecoverTip;
        /// <summary>
        /// Heart effect object, kept hidden on init, show and hide.
        /// </summary>
        public GameObject lifeEffect;
        private GameObject infiniteGo;
        private GameObject heartGo;
        private Image btnAdPlay;
        private Text txtCi;
        private Image imgIcon;
        private GameObject goCi;
        private Text txtTips;
        /// <summary>
        /// Sprite names for the ad button and its icon when refills remain (normal) or none do
        /// (gray).
        /// </summary>
        const string BTN_NORMAL = "base_btn_lv05";
        const string BTN_GRAY = "base_btn_lv04";
        const string ICON_NORMAL = "base_btn_bfan";
        const string ICON_GRAY = "yiyuan_icon_hs";
        const string STR_CI = "每日{0}次免费补满体力机会哦";
        /// <summary>
        /// Time.time after which the next timer refresh is due. It starts at 0, so the first frame
        /// update refreshes at once.
        /// </summary>
        private float timeInterval = 0;
        protected override void OnInit()
        {
            InitLayout();
            // Runs once per panel instance, matching the single RemoveEvents call in OnDestroy.
            RegistEvents();
        }

        protected void InitLayout()
        {
            infiniteGo = this.GetGameObjectByPath("bgMiddle/infiniteGo");
            heartGo = this.GetGameObjectByPath("bgMiddle/heartGo");
            lifeEffect = this.GetGameObjectByPath("bgMiddle/heartGo_Effect");
            lifeEffect.SetActive(false);
            lifeCount = this.GetUIComponentByPath<Text>("bgMiddle/heartGo/count");
            fullDes = this.GetUIComponentByPath<Text>("bgMiddle/line/fullDes");
            lifeRecoverTip = this.GetUIComponentByPath<Text>("bgMiddle/line/timeIcon/des");
            closedButton = this.GetUIComponentByPath<Button>("bg/closedBtn");

            btnAdPlay = this.GetUIComponentByPath<Image>("bgMiddle/adPlayBtn");
            txtCi = this.GetUIComponentByPath<Text>("bgMiddle/adPlayBtn/countBg/count/Text");
            txtTips = this.GetUIComponentByPath<Text>("bgMiddle/tips");
            // The daily count is read only here, so the tip text keeps the value from when the
            // panel was built.
            txtTips.text = string.Format(STR_CI,PackagedParam.DAILY_FULL_LIFE_NUM());
            imgIcon = this.GetUIComponentByPath<Image>("bgMiddle/adPlayBtn/imgIcon");
            goCi = this.GetGameObjectByPath("bgMiddle/adPlayBtn/countBg");
        }

        private void RegistEvents()
        {
            EventTriggerListener.BindClicked(closedButton.gameObject, OnClosedBtnClicked);
            EventTriggerListener.BindClicked(btnAdPlay.gameObject, OnAdPlayBtnClicked);
            BodyStrengthAdMediator.RegistEvents();
        }

        protected override void OnShow(object param)
        {
            lifeEffect.SetActive(false);
            base.OnShow(param);
            RefreshRecoverTime();
            BodyStrengthAdMediator.RequestUI();
            SDKLogUtil.getInstance().LogUserOperate("panel", 1, "1");
        }

        public void RefreshAdCi(int ci)
        {
            // At zero or below, the button turns gray and its count badge is hidden. The click
            // binding stays, so a press reaches ShowAD, which shows the out-of-refills tip.
            if (ci <= 0)
            {
                UITool.ChangeImage(btnAdPlay, BTN_GRAY);
                UITool.ChangeImage(imgIcon, ICON_GRAY);
                UITool.SetGoActive(false, goCi);
            }
            else
            {
                UITool.ChangeImage(btnAdPlay, BTN_NORMAL);
                UITool.ChangeImage(imgIcon, ICON_NORMAL);
                UITool.SetGoActive(true, goCi);
                // The count text changes only while it is visible; a hidden badge keeps its last
                // number.
                txtCi.text = StrTools.GetNumStr(ci);
            }
        }

        private void RefreshRecoverTime()
        {
            // Infinite lives take precedence, so the heart count and the refill countdown are
            // hidden while that timer runs.
            if (GetInfiniteLeftSeconds() > 0)//这里即免疫状态
            {
                UITool.SetGoActive(true, infiniteGo);
                UITool.SetGoActive(false, heartGo);
                fullDes.gameObject.SetActive(false);
                lifeRecoverTip.transform.parent.gameObject.SetActive(true);
                lifeRecoverTip.text = ("剩余时间" + UITool.FormatTimeLeft(GetInfiniteLeftSeconds(), ":"));
            }
            else
            {
                UITool.SetGoActive(false, infiniteGo);
                UITool.SetGoActive(true, heartGo);
                lifeCount.text = string.Format("{0}/{1}", LifeHelper.Instance.GetLivesCount(), PackagedParam.LifeInitValue());
                // A life count at or above the maximum shows the full text and hides the countdown
                // row.
                if (LifeHelper.Instance.GetLivesCount() >= PackagedParam.LifeInitValue())
                {
                    fullDes.gameObject.SetActive(true);
                    lifeRecoverTip.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    fullDes.gameObject.SetActive(false);
                    lifeRecoverTip.transform.parent.gameObject.SetActive(true);
                    // Seconds until lives are full, formatted with ":" as the separator.
                    int totalTime = LifeHelper.Instance.GetRecoverAllTime();
                    lifeRecoverTip.text = (UITool.FormatTimeLeft(totalTime, ":") + "后恢复满");
                }
            }
        }
        public override void OnFrameUpdate(float delta)
        {
            base.OnFrameUpdate(delta);
            // Example: a refresh at Time.time 10.2 sets the next one for 11.2, so frames in
            // between skip the redraw.
            if (Time.time > timeInterval)
            {
                RefreshRecoverTime();
                timeInterval = Time.time + 1;
            }
        }

        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }

        private void OnClosedBtnClicked(GameObject go)
        {
            // Hides through the manager by panel id, which runs OnHide and its log.
            mUIManager.HideUI((int)UIConst.StagePanelId.BodyStrengthPanel, UICollection.EUIParentType.UICanvas);
        }

        private void OnAdPlayBtnClicked(GameObject go)
        {
            BodyStrengthAdMediator.ShowAD();
        }

        public int GetInfiniteLeftSeconds()
        {
            return LifeHelper.Instance.GetInfiniteLeftSeconds();
        }

        protected override void OnHide()
        {
            base.OnHide();
            lifeEffect.SetActive(false);
            // Logs "2" on hide, matching the "1" logged in OnShow.
            SDKLogUtil.getInstance().LogUserOperate("panel", 1, "2");
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            BodyStrengthAdMediator.RemoveEvents();
        }



    }
}
