/*
 * Plays the collect flight of an egg item with DOTween. StartAnimtion binds and plays a trail
 * effect, then builds one sequence that squashes the item, lifts it and flies it to target, with
 * MoveCompleted hooked on the sequence's completion. MoveCompleted reports the goal, hides the
 * item and calls TryEnd. OnEnd kills whatever tweens and task are still held. Every duration is
 * multiplied by GameSpeedManager.Instance.TimeScale, so a larger scale slows the whole animation.
 */
using DG.Tweening;
using UnityEngine;

namespace IxroLia{
    public class EggCollectAnimation : CollectAnimation
    {
        private Tweener mt;
        private Sequence sequence;
        private CoroutineTask task;
        
        private EffectEntity effect;
        public override void StartAnimtion()
        {
            effect = EffectManager.Instance.BindEffect(GameEffectType.EGG_TRAIL, ownerItem);
            effect.Play();
            var originalPosition = _owner.localPosition;
            MiddlePoint = originalPosition;
            // The side offset is a quarter of the horizontal gap, kept at least 48 units in size
            // with its sign preserved; a zero gap falls to the else branch and becomes +48.
            // Example: start x 0 and target x 100 give -25, which is raised to -48, so
            // MiddlePoint.x becomes 48.
            float xDistance = (originalPosition.x - target.x) * 1f / 4;
            if (xDistance < 0)
            {
                if (xDistance > -48)
                {
                    xDistance = -48;
                }
            }
            else
            {
                if (xDistance < 48)
                {
                    xDistance = 48;
                }
            }
            MiddlePoint.x = MiddlePoint.x - xDistance;
            MiddlePoint.y = MiddlePoint.y - (50f / 100f + YDelay*1 * 80f);
            // Duration grows with the path length through MiddlePoint at 0.04 per 80 units, so a
            // combined distance of 800 gives 0.4 times TimeScale. Here MiddlePoint only feeds this
            // duration; the last move goes straight to target.
            float cost_time = 0.04f * (Vector3.Distance(originalPosition, MiddlePoint) +
                               Vector3.Distance(target, MiddlePoint)) / 80 * GameSpeedManager.Instance.TimeScale;
            
            sequence = DOTween.Sequence();
            // Squash reads the current local y when it builds each step, so both steps offset from
            // the same starting y: 0.6 shifts it by -0.2, and 1 returns it to the start.
            Squash(sequence,_owner.transform, 0.6f, 0.1f*GameSpeedManager.Instance.TimeScale, 0f, Ease.OutQuad);
            Squash(sequence,_owner.transform, 1f, 0.05f*GameSpeedManager.Instance.TimeScale, 0f, Ease.OutQuad);
            sequence.Append( _owner.DOLocalMove(originalPosition+new Vector3(0,150,0),0.1f * GameSpeedManager.Instance.TimeScale, false).SetEase (Ease.OutQuad));
            sequence.Append(_owner.DOLocalMove(target, cost_time, false).SetEase (Ease.InQuad).SetDelay(0.2f * GameSpeedManager.Instance.TimeScale));
            sequence.OnComplete(MoveCompleted);
            sequence.SetEase(Ease.Linear);
        }
        public void Squash(Sequence seq, Transform rt, float yScale, float time, float jumpEffect,
            Ease e = Ease.Linear)
        {
            seq.Append(rt.DOScale(new Vector3(1 / yScale, yScale), time).SetEase(e));
            var jumpType = 1;
            float centerY = jumpType * (yScale - 1) / 2;
            centerY += jumpEffect;
            seq.Join(rt.DOLocalMoveY(rt.localPosition.y + centerY, time, false).SetEase(e));
        }

        private System.Collections.IEnumerator OnScaleEnd()
        {
            yield return new WaitForSeconds(0.2f * GameSpeedManager.Instance.TimeScale);
            if (itemEntity != null)
            {
                itemEntity.SetLayer(GameLayer.UICOLLECT);
            }
            yield break;
        }
        public void MoveCompleted()
        {
            LevelManager.Instance.DecreaseGoal((int)_goalType);
            LevelEntityManager.Instance.HidenItem(ownerItem);
            TryEnd();
        }
        /// <summary>
        /// Kill(true) snaps each tween to its end values before removing it, and each field is
        /// nulled so a second OnEnd does nothing.
        /// </summary>
        public override void OnEnd()
        {
            if (mt != null)
            {
                mt.Kill(true);
                mt = null;
            }
            if (sequence != null)
            {
                sequence.Kill(true);
                sequence = null;
            }
            if (task != null)
            {
                if (task.isRun())
                {
                    task.SetStop(true);
                }
                task = null;
            }
        }
    }
}
