using IxroLia.UIComponent;

namespace IxroLia
{
    /// <summary>The main screen's extra-functions panel ("exFuns"), opened from the bottom bar.</summary>
    public class ExFuncsPanel : GameUIComponent
    {
        public void Show()
        {
            Visible = true;
        }

        public void Hide()
        {
            Visible = false;
        }

        /// <summary>The panel binds no handlers of its own, so there is nothing to take off.</summary>
        public void RemoveEvent()
        {
        }
    }
}
