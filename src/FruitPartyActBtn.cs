/*
 * An activity button for activity 11 that opens panel 684 with no parameter and keeps its icon
 * visible on init and each time the button is shown.
 */
using UnityEngine;

namespace IxroLia
{
    public class FruitPartyActBtn : ActivityBtn
    {
        private UnityEngine.UI.Image icon;

        protected override void OnInit()
        {
            base.OnInit();
            ActId = 11;
            showPanelId = 684;
            param = null;

            icon = GetUIComponentByPath<UnityEngine.UI.Image>("icon");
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
