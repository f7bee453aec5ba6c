/*
 * Turns its own game object into a button that, when clicked, fires the SlideOut event and then
 * opens the share-buildings panel on the current stage's UI canvas.
 */
using IxroLia.UIComponent;
using UnityEngine;

namespace IxroLia
{
    public class ShareBuildingBtn : GameUIComponent
    {
        public ShareBuildingBtn()
        {

        }

        protected override void OnInit()
        {
            base.OnInit();
            EventTriggerListener.BindClicked(gameObject, OnShareBtnClicked);
        }

        private void OnShareBtnClicked(GameObject go)
        {
            Singleton.Instance.TriggerHandler(UIEventDefine.SlideOut);
            // Looks up the UI manager of whichever stage is current at click time.
            UICollection mUIManager = StageManager.getInstance().CurrentStage.UIManager;
            mUIManager.ShowUI((short)UIConst.StagePanelId.ShareBuildingsPanel, null, UICollection.EUIParentType.UICanvas);
        }
    }
}
