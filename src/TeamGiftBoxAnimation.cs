/*
 * Main-panel animation step that waits for a background refresh of the gift box ranking. It
 * registers its own finish as the activity's callback and triggers a load without opening a panel.
 * If the activity data is absent, it finishes at once; finishCallBack always receives false.
 */
using UnityEngine;
using System;

namespace IxroLia
{
    public class TeamGiftBoxAnimation : BaseMainPanelAnim
    {
        public TeamGiftBoxAnimation(Action<bool> finishcallback) : base(finishcallback)
        {
        }

        public override void Process()
        {
            var actdata = ActivityManager.Instance.GetData<TeamGiftBoxActData>();
            if(actdata != null)
            {
                actdata.SetCallback(OnAnimOver);
                actdata.LoadOpenPanelData(false);
            }
            else
            {
                OnAnimOver();
            }
        }

        public void OnAnimOver()
        {
            if (finishCallBack != null)
                finishCallBack(false);
        }
    }
}
