/*
 * Panel whose init runs InitLayout and then RegistUIEvent, both empty, and whose close handler
 * hides the EndPlayPanel from the UI canvas.
 */
using UnityEngine;

namespace IxroLia
{
    public class EndPlayPanel : BaseUIPanel
    {
        protected override void OnInit()
        {
            InitLayout();
            RegistUIEvent();
        }

        private void OnClosedBtnClicked(GameObject go)
        {
            mUIManager.HideUI((int)UIConst.StagePanelId.EndPlayPanel, UICollection.EUIParentType.UICanvas);
        }

        protected void InitLayout()
        {
        }

        protected void RegistUIEvent()
        {
        }

        protected override void OnShow(object param = null)
        {
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
