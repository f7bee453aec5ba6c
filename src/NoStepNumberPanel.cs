/*
 * A panel whose layout, event-registration and show hooks do nothing. OnInit calls the layout and
 * event hooks in that order, and OnClosedBtnClicked hides panel 612 from the UICanvas layer.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class NoStepNumberPanel : BaseUIPanel
    {
        public NoStepNumberPanel()
        { }

        protected override void OnInit()
        {
            InitLayout();
            RegistUIEvent();
        }

        private void OnClosedBtnClicked(GameObject go)
        {
            mUIManager.HideUI(612, UICollection.EUIParentType.UICanvas);
        }

        protected void InitLayout()
        { }

        protected void RegistUIEvent()
        { }

        protected override void OnShow(object param = null)
        { }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
