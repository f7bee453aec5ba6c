/*
 * Shows the win banner: on show it stops the current song and plays the congratulation sound, then
 * after ANIM_TIME of 1.1 seconds hides itself and tells LevelWinManager to start the moves-left
 * step. Hiding kills the sequence, so the callback does not run if the panel is hidden before
 * then.
 */
using DG.Tweening;

namespace IxroLia
{
    public class WinLogoPanel : BaseUIPanel
    {
        private const float ANIM_TIME = 1.1f;

        private Sequence sequence;

        protected override void OnInit()
        {
            base.OnInit();
        }

        protected override void OnShow(object param = null)
        {
            PlaySound();
            StartMove();
        }

        void PlaySound()
        {
            SoundManager.Instance.StopSong();
            SoundManager.Instance.PlayAcco(SoundType.Game_Win_StarCongratulate, false);
        }

        void StartMove()
        {
            sequence = DOTween.Sequence();
            sequence.AppendInterval(ANIM_TIME);
            sequence.AppendCallback(() => 
            {
                mUIManager.HideUI(mUIId, UICollection.EUIParentType.UICanvas);
                LevelWinManager.Instance.StartMovesLeft();
            });
        }

        protected override void OnHide()
        {
            base.OnHide();
            sequence.Kill();
        }
    }
}
