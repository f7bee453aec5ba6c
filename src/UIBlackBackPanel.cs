/*
 * Controls a black full-screen image behind dialogs using DOTween. Showing fades its alpha from 0
 * to 0.79, and hiding fades it back to 0 and then disables the image. An active flag turns
 * repeated show or hide calls into no-ops, and any running fade is killed before a new one starts.
 * Clicking the image hides the top dialog when that dialog's panel allows black clicks.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class UIBlackBackPanel : BaseUIPanel
    {
        /// <summary>
        /// Default fade length in seconds. Hiding always uses it, while showing can take its own
        /// duration.
        /// </summary>
        private const float FadeDuration = 0.12f;

        private Tween _backgroundFadeTween;
        /// <summary>
        /// Set on show and cleared on hide; this flag, not the tween, is what stops repeated calls.
        /// </summary>
        private bool _isBackgroundActive;

        public Image blackBack;
        protected override void OnShow(object param)
        {
            base.OnShow(param);
        }
        protected override void OnInit()
        {
            base.OnInit();
            blackBack = GetUIComponentByPath<Image>("Image");
            EventTriggerListener.BindClicked(blackBack.gameObject, OnBlackBackClicked);
        }


        public void ShowDialogBackground(float duration = FadeDuration, float delay = 0f, bool canClickBackBack = true)
        {
            if (_isBackgroundActive)
            {
                return;
            }

            _isBackgroundActive = true;

            // If a fade is still running, the new fade starts from the colour already reached.
            // Otherwise the colour is first reset to fully transparent.
            if (_backgroundFadeTween != null && _backgroundFadeTween.IsPlaying())
            {
                _backgroundFadeTween.Kill();
            }
            else
            {
                blackBack.color = new Color(0f, 0f, 0f, 0f);
            }
            if (blackBack == null)
            {
                for (int i = 0; i < mUIManager.popMgr._dialogsStack.Count; i++)
                {
                    Logger.LogError(string.Format("当前pop栈中包含：{0}",
                        mUIManager.popMgr._dialogsStack.Pop().GetSelf().name));
                }
            }
            blackBack.enabled = true;
            // OnComplete clears the field, so the IsPlaying checks see no tween once this fade
            // ends.
            _backgroundFadeTween = blackBack
                                                .DOColor(new Color(0f, 0f, 0f, 0.79f), duration)
                                                .SetDelay(delay)
                                                .OnComplete(() =>
                                                {
                                                    _backgroundFadeTween = null;
                                                });
        }

        public void HideDialogBackground()
        {
            if (!_isBackgroundActive)
            {
                return;
            }

            _isBackgroundActive = false;

            if (_backgroundFadeTween != null && _backgroundFadeTween.IsPlaying())
            {
                _backgroundFadeTween.Kill();
            }

            _backgroundFadeTween = blackBack
                .DOColor(new Color(0f, 0f, 0f, 0f), FadeDuration);

            // The image is disabled only when the fade-out completes. If a show kills this tween
            // first, the disable never happens, and show enables the image itself.
            _backgroundFadeTween.OnComplete(() =>
            {
                if (blackBack != null)
                {
                    blackBack.enabled = false;
                }
                _backgroundFadeTween = null;
            });
        }

        private void OnBlackBackClicked(GameObject go)
        {
            var topID = mUIManager.GetTopDialogID();
            // A top ID of -1 means there is no dialog, so the click is ignored.
            if (topID == -1) return;
            var panel = mUIManager.GetUIPanel(topID) as BaseUIPanel;
            if (panel.CanClickedBlack)
                mUIManager.HideUI(topID);
        }
    }
}
