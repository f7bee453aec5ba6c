/*
 * Shows a simple pop-up with a title, a message and a close button, filled from a
 * ConfirmPanelParam passed to OnShow. Closing hides the panel by its own id and then runs the
 * action stored from the last accepted parameter.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    /// <summary>
    /// 用于展示确认面板(原生)
    /// </summary>
    public class ConfirmPanel : BaseUIPanel
    {
        private Text title;

        private Text message;

        private Button closeButton;

        /// <summary>
        /// 关闭时执行对应动作
        /// </summary>
        private System.Action onClose;

        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }

        protected override void OnInit()
        {
            InitLayout();
        }

        protected void InitLayout()
        {
            title = GetUIComponentByPath<Text>("Title");
            message = GetUIComponentByPath<Text>("Message");
            // The close button is fetched with GetUIComponent rather than by path; if none is
            // found, no listener is added and the panel has no close action.
            closeButton = GetUIComponent<Button>("CloseButton");

            if(closeButton != null)
            {
                closeButton.onClick.AddListener(OnClickCloseButton);
            }
        }

        private void OnClickCloseButton()
        {
            // Hides first and then runs onClose, so the callback sees the panel already hidden.
            mUIManager.HideUI(mUIId, UICollection.EUIParentType.UICanvas);

            if(onClose != null)
            {
                onClose();
            }
        }

        protected override void OnShow(object param = null)
        {
            base.OnShow(param);

            // Any other parameter type is ignored, which leaves the texts and onClose from the
            // previous show in place.
            ConfirmPanelParam realParam = param as ConfirmPanelParam;
            if(realParam != null)
            {
                if (title != null)
                {
                    title.text = realParam.title;
                }
                if (message != null)
                {
                    message.text = realParam.message;
                }
                onClose = realParam.action;
            }
        }

        public class ConfirmPanelParam
        {
            public string title;

            public string message;

            public System.Action action;

            public ConfirmPanelParam(string title, string message, System.Action action)
            {
                // A null title or message falls back to fixed placeholder text; a null action is
                // stored as is and then skipped on close.
                this.title = title == null ? "Hint" : title;
                this.message = message == null ? "no message" : message;
                this.action = action;
            }
        }
    }
}
