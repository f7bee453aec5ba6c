/*
 * A confirm-or-cancel popup that hides itself after setup. Confirm logs the user off through
 * PluginUser and hides the popup, and cancel only hides it. OnInit finds both buttons under
 * bgMiddle by path and binds their clicks, so those children must exist. Something else has to
 * activate the popup to show it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using IxroLia.UIComponent;

namespace IxroLia
{
    public class RemindTip : GameUIComponent
    {
        private Image confirmBtn;
        private Image cancelBtn;

        protected override void OnInit()
        {
            base.OnInit();
            confirmBtn = this.GetUIComponentByPath<Image>("bgMiddle/confirmBtn");
            cancelBtn = this.GetUIComponentByPath<Image>("bgMiddle/cancelBtn");
            EventTriggerListener.BindClicked(confirmBtn.gameObject, OnConfirmBtnClicked);
            EventTriggerListener.BindClicked(cancelBtn.gameObject, OnClosedBtnClicked);
            this.gameObject.SetActive(false);
        }

        private void OnClosedBtnClicked(GameObject go)
        {
            this.gameObject.SetActive(false);
        }

        private void OnConfirmBtnClicked(GameObject go)
        {
            PluginUser.getInstance().logoff();
            this.gameObject.SetActive(false);
        }
    }
}
