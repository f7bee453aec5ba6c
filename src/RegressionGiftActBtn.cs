/*
 * An activity button tied to activity id 16 that opens panel 698. Its effect toggle only shows or
 * hides recEff.
 */
using UnityEngine.UI;

namespace IxroLia
{
    public class RegressionGiftActBtn : ActivityBtn
    {
        protected override void OnInit()
        {
            base.OnInit();
            ActId = 16;
            showPanelId = 698;
        }

        protected override void OnShowBtn()
        {
        }

        protected override void OnShowEff()
        {

        }

        public override void ShowEff(bool value)
        {
            recEff.gameObject.SetActive(value);
        }

        protected override void OnHideEff()
        {
        }

        public override void Dispose()
        {
        }
    }
    
}
