using IxroLia.UIComponent;

namespace IxroLia
{
    /// <summary>The main screen's extra-functions panel ("exFuns"), opened from the bottom bar.</summary>
    public class ExFuncsPanel : GameUIComponent
    {
        protected override void OnInit()
        {
            EventTriggerListener.BindClicked(GetGameObjectByPath("selfInfoBtn"), go => LogicHandler.mUIManager.ShowUI((int)UIConst.StagePanelId.SelfInfoPanel, null, UICollection.EUIParentType.MainUI));
        }

        public void Show()
        {
            Visible = true;
        }

        public void Hide()
        {
            Visible = false;
        }

        /// <summary>The panel adds no event-hub handlers, so there is nothing to take off.</summary>
        public void RemoveEvent()
        {
        }
    }
}
