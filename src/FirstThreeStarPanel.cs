/*
 * A popup with a close button and a share button. Showing it stamps the synced server time,
 * multiplied by 1000, into the ShareData record for the FirstThreeStarPanel share type. Closing
 * only hides it. Sharing hides it and then opens UI 690 on the share layer, passing that share
 * type as the parameter.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace IxroLia 
{
    //首次3星分享
    public class FirstThreeStarPanel : BaseUIPanel 
    {
        private Image closedBtn;
        private Image shareBtn;


        protected override void OnInit()
        {      
            closedBtn = GetUIComponentByPath<Image>("closedBtn");
            shareBtn = GetUIComponentByPath<Image>("shareBtn");

            EventTriggerListener.BindClicked(closedBtn.gameObject, OnClosedBtnClicked);
            EventTriggerListener.BindClicked(shareBtn.gameObject, OnShareBtnClicked);
        }


        protected override void OnShow(object param = null)
        {
            SaveTimeStamp();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }


        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }

        private void OnClosedBtnClicked(GameObject go)
        {
            mUIManager.HideUI(mUIId, UICollection.EUIParentType.UICanvas);
        }

        private void OnShareBtnClicked(GameObject go)
        {
            mUIManager.HideUI(mUIId, UICollection.EUIParentType.UICanvas);
            // The panel hides itself first, so only the share UI stays up.
            mUIManager.ShowUI(690, EShareType.FirstThreeStarPanel, UICollection.EUIParentType.UIShare);
        }

        protected override void OnHide()
        {
            base.OnHide();
        }

        //保存时间戳
        private void SaveTimeStamp()
        {
            var data = ActivityManager.Instance.GetData<ShareData>();
            // The 1000L literal makes the multiplication run in long, so a large time value cannot
            // overflow int before it is stored.
            var cur = TimeUtil.GetSyncEndServerTime() * 1000L;
            data.UpdateTimeStamp(EShareType.FirstThreeStarPanel, cur);
        }

    }
}
