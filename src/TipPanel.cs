/*
 * Message panel: OnShow writes the parameter's text into the description, and the confirm button
 * quits the application.
 */
using UnityEngine.UI;
using IxroLia.UIComponent;

namespace IxroLia
{
    public class TipPanel : BaseUIPanel
    {
        private Text des;
        private Image confirmBtn;
        private int id;

        protected override void OnInit()
        {
            InitLayout();
            RegistUIEvent();
        }

        protected void InitLayout()
        {
            des = GetUIComponentByPath<Text>("bgMiddle/Text");
            confirmBtn = GetUIComponentByPath<Image>("confirmBtn");
        }

        protected void RegistUIEvent()
        {
            EventTriggerListener.BindClicked(confirmBtn.gameObject,onConfirmBtnClicked);
        }

        private void onConfirmBtnClicked(UnityEngine.GameObject go)
        {
            UnityEngine.Application.Quit();
        }

        /// <summary>
        /// A null param returns early and leaves the previous text in place; any other object is
        /// shown through its ToString.
        /// </summary>
        protected override void OnShow(object param = null)
        {
            if (param == null)
            {
                return;
            }

            des.text = param.ToString();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
