/*
 * Panel view with only a close button. Its click hides UI 643 on the main canvas, and SetActive
 * toggles the view's own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class TeamPanel_NoOpen : UIComponent.GameUIComponent
    {
        private Image closeBtn;

        #region 初始化
        
        protected override void OnInit()
        {
            base.OnInit();

            GetComps();
            BindEvent();
        }
        
        private void GetComps()
        {
            closeBtn = GetUIComponentByPath<Image>("closeBtn");
        }

        private void BindEvent()
        {
            EventTriggerListener.BindClicked(closeBtn.gameObject, OnCloseBtnClicked);
        }
        
        /// <summary>
        /// Uses the same UI id, 643, that TeamPanel_Open's close button hides.
        /// </summary>
        public void OnCloseBtnClicked(GameObject go)
        {
            LogicHandler.mUIManager.HideUI(643, UICollection.EUIParentType.UICanvas);
        }
        #endregion

        #region 设置
        
        public void SetActive(bool value)
        {
            UITool.SetGoActive(value, gameObject);
        }
        #endregion
    }
}
