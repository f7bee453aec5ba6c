/*
 * Popup view for the ad-for-gold offer. It shows the gold amount and the remaining ad plays, and
 * swaps to gray sprites when none remain. ADAddCoinsMediator pushes data in through Refresh and
 * RefreshCi, and a click on play is handed to ADAddCoinsMediator.ShowAD. The mediator's
 * ad-completed handler is registered in OnInit and removed in OnDestroy, so rewards are requested
 * only while this panel exists.
 */
using UnityEngine;
using UnityEngine.UI;


namespace IxroLia
{
    public class ADAddCoinsPanel : BaseUIPanel
    {
        /// <summary>
        /// Sprite names that RefreshCi swaps between the playable state and the out-of-plays state.
        /// </summary>
        private const string BTN_NORMAL = "base_btn_lv01";
        private const string BTN_GRAY = "base_btn_hui01";
        private const string ICON_NORMAL = "yiyuan_icon_cx";
        private const string ICON_GRAY = "yiyuan_icon_hs";

        private Image btnClose;
        private Text txtCount;
        private Image btnAdPlay;
        private Image imgIcon;
        private Text txtCi;
        private GameObject goCi;

        protected override void OnInit()
        {
            // The layout must be found first, because RegistUIEvent binds clicks on the buttons it
            // looks up.
            InitLayout();
            RegistUIEvent();
            ADAddCoinsMediator.RegistEvents();
        }

        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }

        protected void InitLayout()
        {
            btnClose = GetUIComponentByPath<Image>("closeBtn");
            txtCount = GetUIComponentByPath<Text>("txtCount");
            btnAdPlay = GetUIComponentByPath<Image>("adPlayBtn");
            imgIcon = GetUIComponentByPath<Image>("adPlayBtn/imgIcon");
            txtCi = GetUIComponentByPath<Text>("adPlayBtn/countBg/count/Text");
            goCi = GetGameObjectByPath("adPlayBtn/countBg");
        }

        protected  void RegistUIEvent()
        {
            EventTriggerListener.BindClicked(btnClose.gameObject, OnCloseClicked);
            EventTriggerListener.BindClicked(btnAdPlay.gameObject, OnAdPlayClicked);
        }

        protected override void OnShow(object param = null)
        {
            // Logs "1" when the panel is shown; OnHide logs "2" with the same other arguments.
            SDKLogUtil.getInstance().LogUserOperate("panel",2,"1");
        }

        public void Refresh(int count,int ci)
        {
            txtCount.text = StrTools.GetNumStr(count);
            RefreshCi(ci);
        }
        public void RefreshCi(int ci)
        {
            // A count of zero or less grays the button and icon and hides the count badge. The
            // button stays clickable, and ShowAD then shows a tip.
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
                txtCi.text = StrTools.GetNumStr(ci);
            }
        }
        private void OnCloseClicked(GameObject go)
        {
            mUIManager.HideUI(mUIId);
        }

        private void OnAdPlayClicked(GameObject go)
        {
            ADAddCoinsMediator.ShowAD();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            ADAddCoinsMediator.RemoveEvents();
        }

        protected override void OnHide()
        {
            base.OnHide();
            SDKLogUtil.getInstance().LogUserOperate("panel",2,"2");
        }
    }
}
