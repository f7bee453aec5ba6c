/*
 * Plays a rat's flight to the goal counter, and a short rise when there is no goal to collect.
 * StartAnimtion shows a card effect, lifts the item and computes a curve control point. It then
 * runs three tweens: a scale-and-rotate sequence, an elastic rise and a spin. At the sequence's
 * 0.65 mark the rise is killed and a curve task flies the item to target. MoveCompleted runs when
 * the sequence finishes. It decreases the goal, hides the item and fires the end callback once.
 * OnEnd kills whichever of the rise, the sequence and the curve task are still held.
 */
using DG.Tweening;
using UnityEngine;
namespace IxroLia
{
    //老鼠收集动画
    public class RatCollectAnimation : CollectAnimation
    {
        //移动tween
        private Tweener mt;
        /// <summary>
        /// Holds the scale and rotation timeline. Its completion, not the curve task, calls
        /// MoveCompleted.
        /// </summary>
        private Sequence sequence;

        /// <summary>
        /// The curve flight task is only created at the 0.65 mark, so it can still be null when
        /// OnEnd runs.
        /// </summary>
        private CoroutineTask task;

        //特效
        private EffectEntity effect;
        /// <summary>
        /// Invoked at most once. MoveCompleted clears it after the call.
        /// </summary>
        private System.Action EndCallback;

        //放大倍数
        private float scale = 1.7f;

        //是否减少目标
        private bool isdecreaseGoal = true;

        //设置位置
        public void SetPosition(Vector3 p)
        {
            _owner.position = p;
        }

        public void SetIsdecreaseGoal(bool b)
        {
            isdecreaseGoal = b;
        }

        //放大倍数
        public void SetScaleMax(float scale)
        {
            this.scale = scale;
        }

        public void SetEndCallBack(System.Action call)
        {
            EndCallback = call;
        }
        //执行动作
        public override void StartAnimtion()
        {
            effect = EffectManager.Instance.BindEffect(GameEffectType.CARD, ownerItem);
            effect.Play();

            LayerManager.Instance.ChangeLayer(_owner, GameLayer.EFFECT2);
            _owner.localPosition += new Vector3(0, 20, 0);

            Vector3 curPosition = _owner.localPosition;

            MiddlePoint = curPosition;

            // The x offset is a quarter of the horizontal gap, with a magnitude of at least 48.
            // Example: current x 100 and target x 200 give -25, which is raised to -48, so
            // MiddlePoint.x becomes 148.
            float xOffset = (curPosition.x - target.x) / 4;
            if (xOffset < 0)
            {
                if (xOffset > -48f)
                {
                    xOffset = -48f;
                }
            }
            else
            {
                if (xOffset < 48f)
                {
                    xOffset = 48f;
                }
            }

            MiddlePoint.x -= xOffset;
            // Lowers the control point by 0.5 plus YDelay times 80.
            MiddlePoint.y -= (0.5f + YDelay * (1.0f) * 80);

            //曲线动画时间
            float CurveDuration = 0.055f * (Vector3.Distance(curPosition, MiddlePoint) + Vector3.Distance(this.target, MiddlePoint)) / (80) * GameSpeedManager.Instance.TimeScale;
            // The random start tilt is 0 to 89 degrees. The rotate inserted at 0.6 adds -rot to
            // cancel it.
            int rot = Random.Range(0, 90);
            Vector3 jumpTargetPos = curPosition;
            jumpTargetPos.y += 56;
            // Starts invisible and grows to scale in 0.15 s, then shrinks back to 1 from 0.65.
            _owner.transform.localScale = Vector3.zero;
            _owner.transform.localEulerAngles = new Vector3(0, 0, rot);

            bool isUp = true;
            // Rises 160 over 1.5 s with an elastic ease. The rise is always cut short when the
            // 0.65 callback kills it.
            mt = _owner.transform.DOLocalMoveY(curPosition.y + 160f, 1.5f * GameSpeedManager.Instance.TimeScale).SetEase(Ease.OutElastic);
            mt.easeOvershootOrAmplitude = 0.8f;
            sequence = DOTween.Sequence();
            //执行动画
            sequence.Append(_owner.transform.DOScale(scale, 0.15f * GameSpeedManager.Instance.TimeScale));
            sequence.Insert(0.65f * GameSpeedManager.Instance.TimeScale, _owner.transform.DOScale(1, 0.2f * GameSpeedManager.Instance.TimeScale));
            sequence.InsertCallback(0.65f * GameSpeedManager.Instance.TimeScale, () =>
            {
                // Killing without completing leaves the item where the rise stopped, so the curve
                // begins from its current position.
                mt.Kill(false);
                mt = null;
                itemEntity.SetLayer(GameLayer.UICOLLECT);
                task = TaskManager.Instance.CreateTask(GameTools.CurveToGlobal(_owner.transform, MiddlePoint, target, CurveDuration, AutoEaseType.OutQuad));
            });

            // Random.Range(0, 10) returns 0 to 9. Six of those ten values give a positive full
            // turn.
            int rate = Random.Range(0, 10) <= 5 ? 360 : -360;
            if (isUp)
            {
                // This spin is not added to the sequence, so it runs on its own timing.
                _owner.transform.DOLocalRotate(new Vector3(0, 0, rate), 0.4f * GameSpeedManager.Instance.TimeScale, RotateMode.LocalAxisAdd).SetEase(Ease.OutSine);
            }

            int r = -rot;

            //旋转回起始点
            sequence.Insert(0.6f * GameSpeedManager.Instance.TimeScale, _owner.transform.DOLocalRotate(new Vector3(0, 0, r), CurveDuration, RotateMode.LocalAxisAdd));
            // The sequence ends when its latest tween ends. That is the rotate inserted at 0.6,
            // lasting CurveDuration.
            sequence.OnComplete(MoveCompleted);
        }

        //完成
        public void MoveCompleted()
        {
            if (isdecreaseGoal)
            {
                // Skipped when SetIsdecreaseGoal(false) was called.
                LevelManager.Instance.DecreaseGoal((int)_goalType);
            }
            LevelEntityManager.Instance.HidenItem(ownerItem);

            effect.ClearBind();
            TryEnd();

            if (EndCallback != null)
            {
                EndCallback();
                EndCallback = null;
            }
        }

        public override void OnEnd()
        {
            if (mt != null)
            {
                // Kill(true) jumps the tween to its end values instead of leaving it part-way.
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
                // The task is only told to stop while it is still running. The reference is
                // cleared either way.
                if (task.isRun())
                {
                    task.SetStop(true);
                }
                task = null;
            }
        }

        //没有目标要收集,播消弱动画
        public override void OnPlayNoGoalAnimation()
        {
            // The no-goal path uses the same effect and lift, then moves straight up 100 units in
            // 0.4 s.
            effect = EffectManager.Instance.BindEffect(GameEffectType.CARD, ownerItem);
            effect.Play();

            LayerManager.Instance.ChangeLayer(_owner, GameLayer.EFFECT2);
            _owner.localPosition += new Vector3(0, 20, 0);

            Vector3 target = _owner.localPosition + new Vector3(0, 100, 0);
            _owner.DOLocalMove(target, 0.4f * GameSpeedManager.Instance.TimeScale).OnComplete(OnNoGoalFinish);
        }

        //无目标动画完成
        private void OnNoGoalFinish()
        {
            LevelEntityManager.Instance.HidenItem(ownerItem);
            // After hiding the item, calls FallManager.DecreaseStatAnimtion, then schedules
            // DelayDie as a task.
            FallManager.Instance.DecreaseStatAnimtion();
            TaskManager.Instance.CreateTask(DelayDie());
        }
    }
}
