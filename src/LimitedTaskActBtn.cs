/*
 * Configures an activity button for activity 3 that opens panel 636 with no parameter, and
 * switches its animator on and off with the button's show and hide effects.
 */
using IxroLia;
using UnityEngine;

namespace IxroLia
{
    public class LimitedTaskActBtn : ActivityBtn
    {
        protected override void OnInit()
        {
            base.OnInit();
            ActId = 3;
            showPanelId = 636;
            param = null;
        }

        protected override void OnShowEff()
        {
            base.OnShowEff();
            anim.enabled = true;
        }

        protected override void OnHideEff()
        {
            base.OnHideEff();
            anim.enabled = false;
        }
        protected override void OnBtnClicked(GameObject go)
        {
            SDKLogUtil.getInstance().LogUserOperate("button", 6, "1");
            // A running tutorial is advanced one step before the base click handling runs.
            if (TutorialDataManager.currentTutorial != null)
            {
                TutorialPanel.Instance.tutorialForcePart.Next();
            }
            base.OnBtnClicked(go);
        }

        /// <summary>
        /// The empty override makes ChangeDes calls do nothing on this button.
        /// </summary>
        public override void ChangeDes(bool isName, string str = "")
        {

        }
    }
}
