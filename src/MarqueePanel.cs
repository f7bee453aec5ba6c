/*
 * Scrolls queued banner messages across a strip, one at a time. Scrolling starts when the panel is
 * shown or when MarqueeData fires its queue event. ShowFirst starts only if no tween is running.
 * Each finished tween calls ShowNext, which takes the next message, or hides the panel when the
 * queue is empty.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace IxroLia
{
    public class MarqueePanel : BaseUIPanel
    {
        private RectTransform root = null;
        private UnityEngine.UI.Text text = null;

        private Vector2 endValue = new Vector2(0, 0);
        private float moveSpeed = 0.2f / 30f;

        private Vector2 orgin;
        private float rectWidth;
        private Tweener tweener;

        public MarqueePanel()
        {
        }

        protected override void OnInit()
        {
            GameEventManager.Instance.RegitsterEvent((GameEvent)48, new GameEventHandler(EventHandler));
            InitLayout();
        }

        /// <summary>
        /// Stretches the panel root with zero offsets, then records the text's start position and
        /// the strip width used for every scroll distance.
        /// </summary>
        protected void InitLayout()
        {
            RectTransform rt = this.mRoot.GetComponent<RectTransform>();
            rt.anchorMax = Vector2.one;
            rt.offsetMin = Vector2.zero;
            rt.offsetMax = Vector2.zero;
            root = GetUIComponent<RectTransform>("root");
            text = GetUIComponentByPath<UnityEngine.UI.Text>("root/Viewport/text");
            text.text = "";
            orgin = text.rectTransform.anchoredPosition;
            rectWidth = GetUIComponent<RectTransform>("root").sizeDelta.x;
        }

        protected override void OnShow(object param = null)
        {
            ShowFirst();
        }

        private void EventHandler(int param)
        {
            ShowFirst();
        }

        private void ShowFirst()
        {
            // A running tween means a message is already scrolling, and its completion will pick
            // up anything newly queued.
            if (tweener == null)
            {
                // Only stages 3 and 4 move the strip; other stages keep its current position.
                switch (StageManager.getInstance().GetCurrentStage().stageId)
                {
                    case 4:
                        root.anchoredPosition = new Vector2(0, 313);
                        break;
                    case 3:
                        root.anchoredPosition = new Vector2(0, 500);
                        break;
                }
                mRoot.SetActive(true);

                ShowNext();
            }
        }

        private void ShowNext()
        {
            MarqueeObj mo = SingletonBase<MarqueeData>.Instance.GetFirst();
            if (mo != null)
            {
                text.text = mo.msg;
                Logger.LogGreen("text.flexibleWidth = " + text.preferredWidth + "  mo.loopCount = " + mo.loopCount);
                text.rectTransform.anchoredPosition = orgin;
                // Scrolls until the text's right edge clears the strip. With strip width 600 and
                // text width 300 the target is -900, and at moveSpeed 0.2/30 seconds per unit the
                // pass lasts 6 seconds.
                float endX = -rectWidth - text.preferredWidth;
                tweener = text.rectTransform.DOAnchorPosX(endX, Mathf.Abs(endX) * moveSpeed).SetEase(Ease.Linear);
                // Each loop restarts from orgin; OnComplete runs only after the last loop.
                tweener.SetLoops(mo.loopCount);
                tweener.OnComplete(this.OnTweenerComplate);
            }
            else
            {
                Hide();
            }
        }

        private void OnTweenerComplate()
        {
            // Cleared before ShowNext so that ShowFirst can start scrolling again after Hide.
            tweener = null;
            ShowNext();
        }

        protected override void OnDestroy()
        {
            GameEventManager.Instance.UnRegisterEvent((GameEvent)48, new GameEventHandler(EventHandler));
        }
    }
}
