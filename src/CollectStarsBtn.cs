/*
 * Activity button for the star-collection panel: it fixes activity id 7 and its panel target at
 * init, and on click records the click for cooldown, opens the panel and logs the operation.
 * Showing or hiding its effect toggles the animator and its "hasReward" flag.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class CollectStarsBtn : ActivityBtn
    {
        protected override void OnInit()
        {
            base.OnInit();
            ActId = 7;
            showPanelId = (short)UIConst.StagePanelId.CollectStarsPanel;
            param = true;
        }

        protected override void OnBtnClicked(GameObject go)
        {
            BeforeBtnClicked();

            ActivityManager.Instance.Click2ShowCd(ActId);

            LogicHandler.mUIManager.ShowUI(showPanelId, param, UICollection.EUIParentType.MainUI);
            SDKLogUtil.getInstance().LogUserOperate("button", 1, (1).ToString());
        }

        protected override void OnShowEff()
        {
            base.OnShowEff();
            anim.enabled = true;
            anim.SetBool("hasReward", true);
        }

        protected override void OnHideEff()
        {
            base.OnHideEff();
            anim.enabled = false;
            anim.SetBool("hasReward", false);
        }

        /// <summary>
        /// Always true, so no time-sync check holds this button back.
        /// </summary>
        protected override bool CheckTimeSyned()
        {
            return true;
        }

    }
}
