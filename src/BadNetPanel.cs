/*
 * Pop-up that shows a network tip with yes and no buttons and reports the choice once. Each button
 * stores its answer in result and hides the panel. OnHide then hands result to OnClosed and clears
 * the callback, so a caller must subscribe again for each showing.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

namespace IxroLia
{
    public class BadNetPanel : BaseUIPanel
    {
        private Text txtTip;
        private Image btnYes;
        private Image btnNo;
        public Action<bool> OnClosed;

        /// <summary>
        /// Not reset in OnShow, so a hide that no button triggered reports the last stored answer,
        /// which is false on first use.
        /// </summary>
        private bool result = false;
        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }

        protected override void OnInit()
        {
            InitLayout();
            RegistUIEvent();
        }

        protected void InitLayout()
        {
            txtTip = GetUIComponentByPath<Text>("bgMiddle/Text");
            btnNo = GetUIComponentByPath<Image>("no");
            btnYes = GetUIComponentByPath<Image>("yes");
        }

        protected void RegistUIEvent()
        {
            EventTriggerListener.BindClicked(btnNo.gameObject, OnBtnNoClicked);
            EventTriggerListener.BindClicked(btnYes.gameObject, OnBtnYesClicked);
        }

        private void OnBtnNoClicked(GameObject go)
        {
            result = false;
            mUIManager.HideUI(mUIId, UICollection.EUIParentType.UICanvas);
        }

        private void OnBtnYesClicked(GameObject go)
        {
            result = true;
            mUIManager.HideUI(mUIId, UICollection.EUIParentType.UICanvas);
        }

        protected override void OnShow(object param = null)
        {
            txtTip.text = PackagedLanguage.NET_BAD_PANEL_TIP_toString();
        }

        protected override void OnHide()
        {
            base.OnHide();
            if (OnClosed != null)
            {
                OnClosed(result);
            }
            // Cleared after the call so the same handler cannot fire on a later hide.
            OnClosed = null;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
