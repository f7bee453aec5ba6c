/*
 * A buff icon button with a detail popup that shows the time left. SetData supplies a format
 * string and an offline text. Each SetStatus call hides the button when the time is -1. Otherwise
 * it shows the button, fires the one-time first-show callback and writes either the time left
 * against server time or the offline text.
 */
using DG.Tweening;
using IxroLia.UIComponent;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class BuffBtn : GameUIComponent
    {
        private GameObject m_DetailObj;
        private Text m_Des;
        private GameObject m_CloseDetailObj;

        private string m_NormalDes;
        private string m_NoNetDes;
        private Image selfImg;
        /// <summary>
        /// Invoked at most once and then cleared.
        /// </summary>
        public Action onFirstShowEvent;

        private bool bInited = false;

        public BuffBtn()
        { }

        protected override void OnInit()
        {
            base.OnInit();
            m_DetailObj = GetGameObjectByPath("SmallDetailPanel");
            m_Des = GetUIComponentByPath<Text>("SmallDetailPanel/Bg/Des");
            m_CloseDetailObj = GetGameObjectByPath("SmallDetailPanel/CloseBg");
            selfImg = GetComponent<Image>();
            EventTriggerListener.BindClicked(m_CloseDetailObj, OnCloseDetail);
            EventTriggerListener.BindClicked(gameObject, OnShowDetail);
        }

        private void OnShowDetail(GameObject go)
        {
            // Tapping the button toggles the popup, and its close background only hides it.
            m_DetailObj.SetActive(!m_DetailObj.activeSelf);
        }

        private void OnCloseDetail(GameObject go)
        {
            m_DetailObj.SetActive(false);
        }

        public void SetData(string normalDes, string noNetDes)
        {
            m_NormalDes = normalDes;
            m_NoNetDes = noNetDes;
        }

        public void SetImage(string iconName)
        {
            UITool.ChangeImage(selfImg, iconName);
            selfImg.SetNativeSize();
        }


        public void SetStatus(long time)
        {
            // -1 means no active buff, so the button is hidden.
            if (time == -1)
            {
                if (gameObject.activeSelf)
                {
                    gameObject.SetActive(false);
                }
            }
            else
            {
                // bInited is set even when no handler is assigned, so a handler added after the
                // first show never runs.
                if (!bInited)
                {
                    InoveFirstShowEvent();
                    bInited = true;
                }

                if (!gameObject.activeSelf)
                {
                    gameObject.SetActive(true);
                }

                if (NetworkState.IsNetReachable())
                {
                    long serverTime = TimeUtil.GetServerTime();
                    // time is compared with the server clock. For example, 1000 against a server
                    // time of 940 leaves 60.
                    int leftTime = (int)(time - serverTime);
                    // m_NormalDes is a format string whose {0} receives the formatted time left.
                    m_Des.text = string.Format(m_NormalDes, UITool.FormatTimeLeft(leftTime));
                }
                else
                {
                    m_Des.text = m_NoNetDes;
                }
            }
        }

        private void InoveFirstShowEvent()
        {
            if (onFirstShowEvent != null)
            {
                onFirstShowEvent.Invoke();
                onFirstShowEvent = null;
            }
        }
    }
}
