/*
 * Activity button set up in OnInit with activity id 2, CakeTowerPanel as the panel to open, and no
 * parameter. Its icon is activated at init and again on every OnShowBtn, and EnableAnim does
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class CakeTowerActBtn : ActivityBtn
    {
        private Image icon;

        protected override void OnInit()
        {
            base.OnInit();
            this.ActId = 2;
            this.showPanelId = (int)UIConst.StagePanelId.CakeTowerPanel;
            this.param = null;
            this.icon = GetUIComponentByPath<Image>("icon");
            this.icon.gameObject.SetActive(true);
        }

        public void EnableAnim(bool value)
        {
        
        }

        protected override void OnShowBtn()
        {
            base.OnShowBtn();
            icon.gameObject.SetActive(true);
            var data = ActData.Get<CakeTowerActData>();
        }
    }
}
