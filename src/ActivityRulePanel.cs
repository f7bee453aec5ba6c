/*
 * Pop-up that shows activity rule text. ShowRule queues an action on the current stage's UI
 * manager; that action opens panel 688 and fills it through Refresh. The close and OK buttons both
 * hide the panel.
 */
using DG.Tweening;
using Google.Protobuf.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class ActivityRulePanel : BaseUIPanel
    {
        private Text txtRule;
        private GameObject btnClose;
        private GameObject btnOk;

        short toUIId;

        public static void ShowRule(string text, short toUIId)
        {
			var uiMgr = StageManager.getInstance().CurrentStage.UIManager;
            // Showing is deferred through AddUIAction, so the lambda keeps the text and target id
            // until the manager runs it.
            uiMgr.AddUIAction(() =>
            {
                var panel = uiMgr.ShowUI(688, null, UICollection.EUIParentType.MainUI) as ActivityRulePanel;
                panel.Refresh(text, toUIId);
            });
        }

        protected override void OnInit()
        {
            // InitLayout must come first, because RegistUIEvent binds the objects that InitLayout
            // looks up.
            InitLayout();
            RegistUIEvent();
        }

        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }

        protected void InitLayout()
        {
            txtRule = GetUIComponentByPath<Text>("Content/des/mask/des");
            btnClose = GetGameObjectByPath("Content/closedBtn");
            btnOk = GetGameObjectByPath("Content/okBtn");
        }

        protected void RegistUIEvent()
        {
            EventTriggerListener.BindClicked(btnClose, OnCloseClicked);
            EventTriggerListener.BindClicked(btnOk, OnOkClicked);
        }

        public void Refresh(string text, short toUIId)
        {
            txtRule.text = text;
            this.toUIId = toUIId;
        }

        void OnCloseClicked(GameObject go)
        {
            mUIManager.HideUI(mUIId, UICollection.EUIParentType.UICanvas);
        }

        void OnOkClicked(GameObject go)
        {
            mUIManager.HideUI(mUIId, UICollection.EUIParentType.UICanvas);
        }
    }
}
