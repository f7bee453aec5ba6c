/*
 * A popup confirmation box with one button or two. Refresh picks the layout, sets the texts and
 * stores the callbacks. Each button first hides the panel through the UI manager and then invokes
 * its stored callback. OnShow resets the three label images to their defaults, so any SetBtnText
 * override has to be applied after the panel is shown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class BoxTipPanel : BaseUIPanel
    {
        /// <summary>
        /// TwoBtn shows the left and right buttons. OneBtn and OneBtnTitle show only the sure
        /// button, and OneBtnTitle also shows the title.
        /// </summary>
        public enum EBoxTipType
        {
            OneBtn = 0,
            TwoBtn = 1,
            OneBtnTitle = 2,
        }
        private Action cancleCallback;
        private Action sureCallback;

        /// <summary>
        /// The button labels are Images because their text is sprite art swapped by name.
        /// </summary>
        private Image leftBtn;
        private Image leftTxt;
        private Image rightBtn;
        private Image rightTxt;
        private Image sureBtn;
        private Image sureTxt;
        private Image closeBtn;
        
        private GameObject titleGO;
        private Text titleText;

        private Text tipDes;
        
        public BoxTipPanel()
        {
            
        }

        protected override void OnInit()
        {
            InitLayout();
            RegistUIEvent();
        }

        protected void InitLayout()
        {
            leftBtn = GetUIComponentByPath<Image>("leftBtn");
            leftTxt = GetUIComponentByPath<Image>("leftBtn/Text");
            rightBtn = GetUIComponentByPath<Image>("rightBtn");
            rightTxt = GetUIComponentByPath<Image>("rightBtn/Text");
            sureBtn = GetUIComponentByPath<Image>("sureBtn");
            sureTxt = GetUIComponentByPath<Image>("sureBtn/Text");
            tipDes = GetUIComponentByPath<Text>("desBg/Text");
            closeBtn = GetUIComponentByPath<Image>("closedBtn");
            titleGO = GetGameObjectByPath("title");
            titleText = GetUIComponentByPath<Text>("title/Text");
            titleGO.SetActive(false);
            EventTriggerListener.BindClicked(leftBtn.gameObject, OnLeftBtnClicked);
            EventTriggerListener.BindClicked(rightBtn.gameObject, OnRightBtnClicked);
            EventTriggerListener.BindClicked(sureBtn.gameObject, OnSureBtnClicked);
            // The close button shares the left handler, so closing also runs the cancel callback.
            EventTriggerListener.BindClicked(closeBtn.gameObject, OnLeftBtnClicked);
            canClickedBlack = false;
        }

        protected void RegistUIEvent()
        {
        }

        protected override void OnShow(object param = null)
        {
            UITool.ChangeImage(leftTxt, BoxTipBtnTxtConst.TemporarilyTxt);
            UITool.ChangeImage(rightTxt, BoxTipBtnTxtConst.userTxt);
            UITool.ChangeImage(sureTxt, BoxTipBtnTxtConst.DetermineTxt);
        }

        public void Refresh(EBoxTipType type, string tips, Action sureCallback, Action cancleCallback = null, string titleStr="")
        {
            // Each call sets every button's visibility, so nothing from an earlier layout carries
            // over.
            leftBtn.gameObject.SetActive(type == EBoxTipType.TwoBtn);
            rightBtn.gameObject.SetActive(type == EBoxTipType.TwoBtn);
            sureBtn.gameObject.SetActive(type == EBoxTipType.OneBtn || type == EBoxTipType.OneBtnTitle);
            titleGO.SetActive(type == EBoxTipType.OneBtnTitle);
            titleText.text = titleStr;
            tipDes.text = tips;
            // Both callbacks are replaced on every Refresh. When no cancel callback is given, left
            // and close only hide the panel.
            this.sureCallback = sureCallback;
            this.cancleCallback = cancleCallback;
        }

        /// <summary>
        /// Passing the empty string for any argument keeps that label's current image. middle
        /// defaults to empty.
        /// </summary>
        public void SetBtnText(string left, string right, string middle= BoxTipBtnTxtConst.EmptyTxt)
        {
            if(left != BoxTipBtnTxtConst.EmptyTxt)
            {
                UITool.ChangeImage(leftTxt, left);
            }

            if(right != BoxTipBtnTxtConst.EmptyTxt)
            {
                UITool.ChangeImage(rightTxt, right);
            }
            
            if(middle != BoxTipBtnTxtConst.EmptyTxt)
            {
                UITool.ChangeImage(sureTxt, middle);
            }
        }

        protected override void OnDestroy()
        { 
            base.OnDestroy();
        }

        public override UIConst.UIType GetUIType()
        {
            return UIConst.UIType.PopUp;
        }

        private void OnLeftBtnClicked(GameObject go)
        {
            // The panel is hidden before the callback runs, so the callback always sees it already
            // hidden.
            mUIManager.HideUI(this.mUIId,UICollection.EUIParentType.UICanvas);
            cancleCallback?.Invoke();
        }

        /// <summary>
        /// The right button and the single sure button both run sureCallback. Only left and close
        /// run the cancel callback.
        /// </summary>
        private void OnRightBtnClicked(GameObject go)
        {
            mUIManager.HideUI(this.mUIId,UICollection.EUIParentType.UICanvas);
            sureCallback?.Invoke();
        }

        private void OnSureBtnClicked(GameObject go)
        {
            mUIManager.HideUI(this.mUIId,UICollection.EUIParentType.UICanvas);
            sureCallback?.Invoke();
        }
    }
}
