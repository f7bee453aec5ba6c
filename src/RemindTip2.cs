/*
 * A popup laid out like RemindTip, with confirm and cancel buttons found under bgMiddle by path
 * and bound through EventTriggerListener. OnInit hides the object before binding the clicks, and
 * cancel hides it again. Showing it is left to whatever activates the GameObject.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using IxroLia.UIComponent;

namespace IxroLia
{
    public class RemindTip2 : GameUIComponent
    {
        private Image confirmBtn;
        private Image cancelBtn;

        protected override void OnInit()
        {
            base.OnInit();
            confirmBtn = this.GetUIComponentByPath<Image>("bgMiddle/confirmBtn");
            cancelBtn = this.GetUIComponentByPath<Image>("bgMiddle/cancelBtn");
            this.gameObject.SetActive(false);
            EventTriggerListener.BindClicked(confirmBtn.gameObject, OnConfirmBtnClicked);
            EventTriggerListener.BindClicked(cancelBtn.gameObject, OnClosedBtnClicked);
        }

        private void OnClosedBtnClicked(GameObject go)
        {
            this.gameObject.SetActive(false);
        }

        private void OnConfirmBtnClicked(GameObject go)
        {
            if (SDKData.Instance.SwitchType == 1053)
            {
            }
        }
    }
}
