/*
 * Runs the login screen's single button. A click shows NetTipPanel with an error text when the
 * network is unreachable, and otherwise starts SDK login. The IsClickStartGame client event
 * toggles raycasts on the button image, which turns clicks on or off. Its handler is registered in
 * OnInit and removed in OnDestroy.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class FirstLoginPanel : BaseUIPanel
    {
        private Image loginBtn;

        protected override void OnInit()
        {
            InitLayout();
            RegistUIEvent();
        }

        protected void InitLayout()
        {
            loginBtn = GetUIComponentByPath<Image>("loginBtn/bg");
            loginBtn.gameObject.SetActive(true);
        }

        protected void RegistUIEvent()
        {
            Singleton.Instance.AddClientHandler<bool>(UIEventDefine.IsClickStartGame, SetIsClickBtn);
            EventTriggerListener.BindClicked(loginBtn.gameObject, OnLoginBtnClicked);
        }

        private void SetIsClickBtn(bool isClick)
        {
            loginBtn.raycastTarget = isClick;
        }

        protected override void OnShow(object param = null)
        {
        }

        private void OnLoginBtnClicked(GameObject go)
        {
            if (!NetworkState.IsNetReachable())
            {
                mUIManager.ShowUI((int)UIConst.StagePanelId.NetTipPanel, PackagedErrorCode.LOGIN_NO_NET_toString());
                return;
            }
            
            SDKUtil.SDKLogin();
        }
        protected override void OnDestroy()
        {
            Singleton.Instance.RemoveClientHandler<bool>(UIEventDefine.IsClickStartGame, SetIsClickBtn);
            base.OnDestroy();
        }
    }
}
