/*
 * Pop-up asking whether to quit: yes quits the application, while no and the close button only
 * hide the panel. InitLayout must run before RegistUIEvent, because the binding reads the image
 * fields that InitLayout fills.
 */
using UnityEngine.UI;
using UnityEngine;

namespace IxroLia
{

    public class ConfirmQuitPanel : BaseUIPanel
    {
        private Image btnYes;
        private Image btnNo;
        private Image closeBtn;


        protected override void OnInit()
        {
            InitLayout();
            RegistUIEvent();
        }

        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }

        protected void InitLayout()
        {
            btnYes = GetUIComponentByPath<Image>("yes");
            btnNo = GetUIComponentByPath<Image>("no");
            closeBtn = GetUIComponentByPath<Image>("closedBtn");
        }

        protected void RegistUIEvent()
        {
            EventTriggerListener.BindClicked(btnNo.gameObject, OnClosed);
            EventTriggerListener.BindClicked(closeBtn.gameObject, OnClosed);
            EventTriggerListener.BindClicked(btnYes.gameObject, OnQuit);
        }

        private void OnClosed(GameObject go)
        {
            mUIManager.HideUI(UIId, UICollection.EUIParentType.UICanvas);
        }

        private void OnQuit(GameObject go)
        {
            // Application.Quit ends a player build; in the editor it has no effect.
            Application.Quit();
        }
    }
}
