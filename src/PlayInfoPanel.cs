/*
 * Shows a popup with a description text. OnInit caches the backdrop, container, close button and
 * text, builds the entry animation once, and binds both the backdrop and the close button to the
 * close handler. OnShow replays the animation and sets the text from the parameter. Closing pauses
 * the animation and asks the UI manager to hide this panel on the UI canvas.
 */
using IxroLia;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace IxroLia
{
    public class PlayInfoPanel : BaseUIPanel
    {
        #region UI数据
        // panel UI cache
        private GameObject m_Root;
        private GameObject m_CloseBtn;
        
        private Image m_BlackImg;
        private Text m_Des;

        private Sequence m_Sq;
        #endregion UI数据

        protected override void OnInit()
        {
            InitLayout();
            RegistUIEvent();
        }

        protected void InitLayout()
        {
            m_BlackImg = GetUIComponentByPath<Image>("Black");
            m_Root = GetGameObjectByPath("Container");
            m_CloseBtn = GetGameObjectByPath("Container/closedBtn");
            m_Des = GetUIComponentByPath<Text>("Container/Des");

            //弹窗动效
            m_Sq = DOTween.Sequence().SetAutoKill(false).Pause();
            // The sequence is kept paused and not auto-killed so every OnShow can Restart it. The
            // backdrop fades to 0.81 alpha in 0.12 seconds while the container grows to 1.1 by 0.2
            // seconds, shrinks to 0.95 by 0.3 and settles at 1 by 0.4.
            m_Sq.Insert(0,m_BlackImg.DOFade(0.81f, 0.12f));
            m_Sq.Insert(0,m_Root.transform.DOScale(1.1f, 0.2f));
            m_Sq.Insert(0.2f, m_Root.transform.DOScale(0.95f, 0.1f));
            m_Sq.Insert(0.3f, m_Root.transform.DOScale(1f, 0.1f));
        }

        protected void RegistUIEvent()
        {
            EventTriggerListener.BindClicked(m_BlackImg.gameObject, OnCloseBtnClicked);
            EventTriggerListener.BindClicked(m_CloseBtn, OnCloseBtnClicked);
        }

        protected override void OnShow(object param = null)
        {
            //参数来自UIManager
            m_Sq.Restart();
            // param must be a string or null; any other type makes the cast throw an
            // InvalidCastException.
            var details = (string)param;
            m_Des.text = details;
        }

        private void OnCloseBtnClicked(GameObject go)
        {
            m_Sq.Pause();
            mUIManager.HideUI(mUIId,UICollection.EUIParentType.UICanvas);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
