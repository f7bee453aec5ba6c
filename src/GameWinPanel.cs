/*
 * A victory panel that plays its Spine background animation once on the first update after being
 * shown and slides the win text in. When that animation ends, it slides the text off screen and
 * sets Finished.
 */
using UnityEngine;
using UnityEngine.UI;
using IxroLia.UIComponent;
using Spine.Unity;
using DG.Tweening;

/// <summary>
/// 游戏胜利界面
/// </summary>
namespace IxroLia
{
    public class GameWinPanel : GameUIComponent
    {
        private SkeletonGraphic winBg;
        private Image winText;
        private ParticleSystem winFx0;
        private ParticleSystem winFx1;
        private ParticleSystem winFx2;
        private ParticleSystem winFx3;
        public bool  Finished;
        /// <summary>
        /// Makes OnUpdate start the animation only once per showing. OnHide clears it for the next
        /// showing.
        /// </summary>
        private bool played;

        public override void OnHide()
        {
            base.OnHide();
            played = false;
        }

        public override void OnUpdate(float delta)
        {
            base.OnUpdate(delta);
            if (played)
                return;
            played = true;
            Spine.TrackEntry entry = winBg.AnimationState.SetAnimation(0, "animation", false);
            // The text moves to local y 360 over 0.6 seconds while the non-looping track 0 plays.
            winText.transform.DOLocalMove(new Vector3(0,360,0),0.6f);

            // Runs when the track ends. Finished is not cleared by OnHide, so it stays true after
            // the first win.
            entry.End += (a) =>
            {
                winText.transform.DOLocalMove(new Vector3(0, -1300, 0), 0.6f);
                Finished = true;
            };
        }

        protected override void OnInit()
        {
            base.OnInit();
            winBg = GetUIComponentByPath<SkeletonGraphic>("win_bg");
            winText = GetUIComponentByPath<Image>("win_text");

            winFx0 = GetUIComponentByPath<ParticleSystem>("Win_FX/Particle System/SubEmitter0");

            winFx1 = GetUIComponentByPath<ParticleSystem>("Win_FX/Particle System/SubEmitter1");

            winFx2 = GetUIComponentByPath<ParticleSystem>("Win_FX/Particle System (1)/SubEmitter0");

            winFx3 = GetUIComponentByPath<ParticleSystem>("Win_FX/Particle System (1)/SubEmitter1");
        }
    }
}
