/*
 * Activity button for the ad hub. On init it takes the ADHUB activity id and the hub panel id,
 * with no open parameter. Its icon is made visible on init and again each time the button is
 * shown.
 */
using UnityEngine.UI;

namespace IxroLia
{
    public class ADHubActBtn : ActivityBtn
    {
        private Image icon;
        protected override void OnInit()
        {
            base.OnInit();
            ActId = (int) POthers.EActivityId.ADHUB;
            showPanelId =  (int)UIConst.StagePanelId.ADHubPanel;
            param = null;
            icon = GetUIComponentByPath<Image>("icon");
            icon.gameObject.SetActive(true);
        }
        

        public void EnableAnim(bool value)
        {
        }

        protected override void OnShowBtn()
        {
            base.OnShowBtn();
            icon.gameObject.SetActive(true);
        }
    }
}
