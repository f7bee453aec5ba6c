/*
 * Shows a floating one-line tip. Show queues an action on the current stage's UI manager that
 * opens UI 514 with the text as its parameter. OnShow sets the text and runs DoAnimation, and does
 * nothing when the parameter is null. Each animation resets position, alpha and scale first, so a
 * new tip restarts the motion instead of stacking.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class SimpleTipPanel : BaseUIPanel
    {
        private Transform parentTrans;
        private Text m_Text;
        private Sequence m_Sequence;
        private CanvasGroup canvasGroup;

        // 记录下动画初始坐标
        private Vector3 orgion = new Vector3(-5.5f, -30f, 0f);

        protected override void OnInit()
        {
            InitLayout();
            RegistUIEvent();
        }

        protected void InitLayout()
        {
            parentTrans = GetGameObjectByPath("parent").gameObject.transform;
            m_Text = GetUIComponentByPath<Text>("parent/Text");
            canvasGroup = GetSelf().GetComponent<CanvasGroup>();
        }
        protected void RegistUIEvent()
        {
        }

        protected override void OnShow(object param = null)
        {
            if (param == null)
            {
                return;
            }
            m_Text.text = (string)param; 
            DoAnimation();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        public static void Show(string tip)
        {
            UICollection uiMgr = StageManager.getInstance().CurrentStage.UIManager;
            uiMgr.AddUIAction(() =>
            {
                uiMgr.ShowUI(514, tip, UICollection.EUIParentType.UICanvas);
            });
        }

        public void DoAnimation()
        {
            // 恢复成本身 Prefab 状态
            parentTrans.localPosition = orgion;
            canvasGroup.alpha = 1;
            parentTrans.localScale = Vector3.one * 0.1f;

            float toX = 200f;
            //目前和上一个动画冲突 停止播放 以免误差
            if (m_Sequence != null)
            {
                // Killing the running sequence without completing it skips its OnComplete, so only
                // the latest tip's sequence hides the panel.
                m_Sequence.Kill(false);
            }
            m_Sequence = DOTween.Sequence();
            m_Sequence.SetEase(Ease.Linear);
            m_Sequence.Insert(0f, parentTrans.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutSine));
			// Timeline: scale goes from 0.1 to 1 over 0.2 s, the tip rises to local y 200 over 1.5
			// s, then fades out over 0.1 s from 1.5 s, and the panel hides at 1.6 s.
			m_Sequence.Insert(0f, parentTrans.DOLocalMoveY(toX, 1.5f));
			m_Sequence.Insert(1.5f, canvasGroup.DOFade(0f, 0.1f));
            m_Sequence.OnComplete(() =>
            {
                mUIManager.HideUI(514, UICollection.EUIParentType.UICanvas);
            });
        }
    }
}
