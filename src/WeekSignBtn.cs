/*
 * Entry button for activity 14 that opens panel 689 with no parameter. Both sync checks are
 * overridden to pass, and clicks go straight to the base handler.
 */
using UnityEngine;

namespace IxroLia
{
    public class WeekSignBtn : ActivityBtn
    {
        protected override void OnInit()
        {
            base.OnInit();
            ActId = 14;
            showPanelId = 689;
            param = null;
        }

        protected override bool CheckTimeSyned()
        {
            return true;
        }

        protected override bool CheckDataSyned()
        {
            return true;
        }

        protected override void OnBtnClicked(GameObject go)
        {
            base.OnBtnClicked(go);
        }
    }
}
