/*
 * Activity button for activity id 5 that opens Sign7Panel with no parameter. Its animator runs
 * only while the show effect is on. The time and data sync checks always pass, and a reload sends
 * the Sign7ActData load request. Data counts as suitable when it holds entries, or when no
 * Sign7ActData is registered at all.
 */
using PShop;
using UnityEngine;

namespace IxroLia
{
    public class Sign7ActBtn:ActivityBtn
    {
        public Sign7ActBtn()
            : base()
        {
        }

        protected override void OnInit()
        {
            base.OnInit();
            ActId = 5;
            showPanelId = (int)UIConst.StagePanelId.Sign7Panel;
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

        protected override bool CheckTimeSyned()
        {
            return true;
        }

        protected override bool CheckDataSyned()
        {
            return true;
        }

        protected override void ReLoadData()
        {
            Sign7ActData data = ActivityManager.Instance.GetData<Sign7ActData>();
            if (data != null)
            {
                MsgSender.Instance.Send(data.LoadData());
            }
        }

        protected override bool IsDataSuit()
        {
            Sign7ActData data = ActivityManager.Instance.GetData<Sign7ActData>();
            if(data != null)
            {
                return data.IsDataSuit();
            }
            return true;
        }
    }
}
