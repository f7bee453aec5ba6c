/*
 * Drives two Spine skeletons for a rat hole. One shows the rat, and the second plays alongside it.
 * SetRatVisable plays Anim01 to show and Anim02 to hide on both skeletons. The state field stops a
 * repeated call from restarting the same animation. Only the rat skeleton listens for completion.
 * After Anim01, Anim03 or Anim04 it picks another random rat loop, and after Anim02 it settles
 * into a looping Idle. OnBind resets both skeletons and state, so a reused entity starts
 * hidden-idle.
 */
using Spine.Unity;
using UnityEngine;
using Spine;

namespace IxroLia
{
    //老鼠洞实体
    public class RatHoleItemEntity : ItemEntity
    {
        public SkeletonGraphic animator;

        public SkeletonGraphic animator_nailao;
        //当前显示状态
        public int state = -1;

        public override void Init()
        {
            base.Init();

            // Lookups and the Complete subscription happen once, guarded by animator being null.
            // This keeps a repeated Init from stacking handlers.
            if (animator == null)
            {
                animator = container.Find("Spine").GetComponent<SkeletonGraphic>();
                animator_nailao = container.Find("SpineNai").GetComponent<SkeletonGraphic>();
                animator.AnimationState.Complete += OnFinishAni;
            }

        }
        //所有动画执行完之后
        private void OnFinishAni(TrackEntry trackEntry)
        {
            if (trackEntry.Animation.Name == "Anim01")
            {
                OnShowRatIdleAni();
            }
            else if (trackEntry.Animation.Name == "Anim02")
            { 
                //播放idle动画
                animator.AnimationState.SetAnimation(0, "Idle", true);
            }
            else if (trackEntry.Animation.Name == "Anim03" || trackEntry.Animation.Name == "Anim04")
            {
                OnShowRatIdleAni();
            }
        }

        //播放老鼠idle动画
        private void OnShowRatIdleAni()
        {
            // r is drawn from 0 to 1. Values above 0.15 pick Anim04, so Anim04 plays about 85% of
            // the time and Anim03 the rest.
            float r = Random.Range(0f, 1);
            if (r > 0.15f)
            {
                animator.AnimationState.SetAnimation(0, "Anim04", false);
            }
            else
            {
                animator.AnimationState.SetAnimation(0, "Anim03", false);
            }
        }

        //设置是否显示老鼠
        public void SetRatVisable(bool boo)
        {
            if (boo)
            {
                // state is 1 when shown, 0 when hidden and -1 after bind or reset. Only a change
                // of state triggers animations.
                if (state != 1)
                {
                    state = 1;
                    animator_nailao.AnimationState.SetAnimation(0, "Anim01", false);
                    animator.AnimationState.SetAnimation(0, "Anim01", false);
                }
            }
            else
            {
                if (state != 0)
                {
                    state = 0;
                    animator_nailao.AnimationState.SetAnimation(0, "Anim02", false);
                    animator.AnimationState.SetAnimation(0, "Anim02", false);
                }
            }
        }

        //绑定
        public override void OnBind()
        {
            base.OnBind();

            // With state at -1, the first SetRatVisable call plays its animation whichever value
            // it gets.
            state = -1;

            animator.AnimationState.SetAnimation(0, "Idle", true);
            animator_nailao.AnimationState.SetAnimation(0, "Idle", false);

        }
        //摧毁的时候
        public override void OnRemove()
        {
            base.OnRemove();
            animator.AnimationState.SetAnimation(0, "Idle", true);
        }
    }
}
