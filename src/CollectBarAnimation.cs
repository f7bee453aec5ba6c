/*
 * Flies a collected item up to the star bar. Start builds the whole path in StartAnimtion: it
 * binds a Collect_Bar effect to the item, drops the item below its origin with a DOTween move
 * inside a sequence, and runs a curved move to the bar as a TaskManager coroutine. The sequence's
 * OnComplete leads to TryEnd, which clears the effect and queues DelayDie. End runs OnEnd to kill
 * any tween, sequence or coroutine still running, then destroys the owner item.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace IxroLia
{
    public class CollectBarAnimation : BaseAnim
    {
        protected int _ownerId;

        protected Transform _owner;

        protected Item ownerItem;
        protected ItemEntity itemEntity;


        public float XDelay;
        public float YDelay;
        Tween t;
        Sequence sequence;
        CoroutineTask task;

        EffectEntity collectEffect;

        public Vector3 target;
        public Vector3 MiddlePoint;

        protected int IndexInGroup = 0;
        public Cell refCell = null;

        protected float GoalImageScale = 1;

        public override AnimType animType { get { return AnimType.CollectBar; } }

        public override bool needUpdate { get { return false; } }
        public override int level { get { return 5; } }

        public override int ownerId
        {
            get { return _ownerId; }
            set
            {
                _ownerId = value;
                itemEntity = LevelEntityManager.Instance.GetItemEntityById(_ownerId);
                ownerItem = itemEntity.item;
                _owner = itemEntity.transform;
                refCell = ownerItem.curCell;
            }
        }

        public override void Clear()
        {
        }


        public override void End()
        {
            OnEnd();
            if (ownerItem != null)
            {
                ownerItem.Destory(false);
            }
            ownerItem = null;
            refCell = null;
            itemEntity = null;
            XDelay = 0;
            YDelay = 0;
        }

        public void StartAnimtion()
        {
            collectEffect = EffectManager.Instance.BindEffect(GameEffectType.Collect_Bar, ownerItem);
            collectEffect.PlayInTime(1);
            target = ScreenPosManager.Instance.StarBarPos;
            Vector3 origin = _owner.localPosition;
            sequence = DOTween.Sequence();
            // Random start delay of 0 to 0.35 seconds, so items collected together leave at
            // slightly different times.
            sequence.SetDelay(UnityEngine.Random.Range(0, 0.35f));
            Vector3 midpoint = origin;
            // YDelay is reused here as a random drop factor: with 0.5 the midpoint sits (1.8 +
            // 0.5) * 80 = 184 units below the origin, and the linear move lasts 0.075 * 2.3 =
            // 0.1725 seconds before the time scale is applied.
            YDelay = UnityEngine.Random.Range(0f, 1f);
            midpoint.y -= (1.8f + YDelay) * 80;
            float duration = 0.075f * (1.8f + YDelay); //当下滑到了屏幕下方边缘的时候，时间尽量控制在0.1秒内
            MiddlePoint = midpoint;
            // The curve's control point is pushed sideways by a quarter of the horizontal gap to
            // the bar, and by at least 48 units either way; a gap of 20 gives 5, which is raised
            // to 48, so MiddlePoint.x ends 48 left of the midpoint.
            float YOffset = (midpoint.x - target.x) / 4;
            if (YOffset < 0)
            {
                if (YOffset > -50 * 0.96f)
                    YOffset = -50 * 0.96f;
            }
            else
            {
                if (YOffset < 50 * 0.96f)
                    YOffset = 50 * 0.96f;
            }
            MiddlePoint.x -= YOffset;
            MiddlePoint.y -= (0.5f + YDelay * 1f * 80); //真正向上移动的目标点
            //再计算根据Bezier曲线估算的X,Y的总长度,因为时间是根据路径长度选定的
            float duration2 = 0.045f * (Vector3.Distance(origin, MiddlePoint) + Vector3.Distance(target, MiddlePoint)) / 80 * GameSpeedManager.Instance.TimeScale;
            t = _owner.DOLocalMove(target, duration * GameSpeedManager.Instance.TimeScale).SetEase(Ease.Linear);
            task = TaskManager.Instance.CreateTask(GameTools.CurveToGlobal(_owner, MiddlePoint, target, duration2, AutoEaseType.EaseInCubic));
            sequence.Append(t);

            // When the curve takes longer than the linear move, the sequence is padded by the
            // difference plus 0.05 seconds, so MoveCompleted does not fire before the curve ends.
            if (duration2 > duration)
            {
                sequence.AppendInterval((duration2 - duration + 0.05f) * GameSpeedManager.Instance.TimeScale);
            }

            sequence.OnComplete(MoveCompleted);
            sequence.SetEase(Ease.Linear);
        }

        public void MoveCompleted()
        {
            TryEnd();
        }

        public override void Start()
        {
            StartAnimtion();
        }

        public override void Update()
        {
        }

        public virtual void TryEnd()
        {
            TryClearEffect();
            TaskManager.Instance.CreateTask(DelayDie());
        }

        void TryClearEffect()
        {
            if (collectEffect != null)
            {
                collectEffect.ClearBind();
                collectEffect = null;
            }
        }
        /// <summary>
        /// Kills both tweens with complete set to true and stops the curve coroutine if it is still
        /// running, so a forced End leaves nothing moving the transform.
        /// </summary>
        public virtual void OnEnd()
        {
            if (t != null)
            {
                t.Kill(true);
                t = null;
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

            TryClearEffect();
        }

        public IEnumerator DelayDie()
        {
            yield return new WaitForSeconds(0.01f * GameSpeedManager.Instance.TimeScale);
            AnimationManager.Instance.EnAnim(this);
        }
    }
}
