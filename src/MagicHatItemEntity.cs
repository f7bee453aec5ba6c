/*
 * Animates the board view of the magic hat. While idle, a DOTween sequence gently pulses the
 * Render child's scale and restarts itself after a random pause. On collection, the idle sequence
 * is replaced by an Animator state, and after 0.3 seconds the idle loop starts again unless the
 * entity was removed. isRemoved and the sequence field are shared across these paths so a removed
 * entity stops animating.
 */
using UnityEngine;
using DG.Tweening;

namespace IxroLia
{
    public class MagicHatItemEntity : ItemEntity
    {
        /// <summary>
        /// Full-path hash of the Animator state used by PlayCollectAnim, computed once for all
        /// instances.
        /// </summary>
        private static int animState = Animator.StringToHash("Base Layer.Hat");

        public Animator animator;
        private Transform render;
        private Sequence sequence;
        private bool isRemoved;

        public override void Init()
        {
            base.Init();
            // The child lookup runs only when the animator is not yet set, so re-initialising a
            // reused entity keeps its references.
            if (animator == null)
            {
                animator = container.Find("GameObject").GetComponent<Animator>();
                render = animator.transform.Find("Render");
                animator.enabled = false;
            }
        }

        public override void OnBind()
        {
            base.OnBind();
            isRemoved = false;
            // The Animator stays off while idle so it does not override the tweened scale of
            // Render.
            animator.enabled = false;
            PlayIdleAnim();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            isRemoved = true;
            killSequence();
            // Resetting the scale lets a reused entity start its next bind at full size instead of
            // mid-pulse.
            render.localScale = Vector3.one;
        }

        private void killSequence()
        {
            if (sequence != null)
            {
                sequence.Kill();
            }
            sequence = null;
        }

        public void PlayIdleAnim()
        {
            killSequence();
            this.render.localScale = Vector3.one;
            sequence = DOTween.Sequence();
            // Six 0.5-second steps make a 3-second pulse. With the random 1 to 6.5 second pause,
            // one full cycle lasts 4 to 9.5 seconds.
            sequence.Append(render.DOScale(0.98f, 0.5F));
            sequence.Append(render.DOScale(1f, 0.5F));
            sequence.Append(render.DOScale(0.96f, 0.5F));
            sequence.Append(render.DOScale(1f, 0.5F));
            sequence.Append(render.DOScale(0.97f, 0.5F));
            sequence.Append(render.DOScale(1f, 0.5F));
            sequence.AppendInterval(UnityEngine.Random.Range(1f, 6.5f));
            // AnimCompleted starts a new sequence, so the idle loop runs until killSequence stops
            // it.
            sequence.OnComplete(AnimCompleted);
        }

        public void AnimCompleted()
        {
            sequence = null;
            PlayIdleAnim();
        }


        public void PlayCollectAnim()
        {
            killSequence();
            if (animator != null)
            {
                animator.enabled = true;
                animator.Play(animState, 0, 0);
            }
            // The idle restart runs as a separate task so it can wait without blocking the collect
            // call.
            TaskManager.Instance.CreateTask(StartIdleAgain(), null, true, true);
        }

        System.Collections.IEnumerator StartIdleAgain()
        {
            yield return TaskManager.Instance.GetWaitForSecond(0.3f);
            // Skips the restart if OnRemove ran during the 0.3-second wait, so a removed entity
            // does not start pulsing again.
            if (isRemoved)
            {
                yield break;
            }
            PlayIdleAnim();
        }
    }
}
