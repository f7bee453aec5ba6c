/*
 * Moves a matched item toward its level goal. Once ownerId is set, SetGoal takes one of two paths.
 * For a collectable goal it lowers the goal ahead of time, counts the item in flyingGoals, raises
 * FallManager's animation count and registers with CollectManager. For any other goal it schedules
 * the short no-goal path. Both paths later lower the FallManager count once and queue DelayDie,
 * which passes the animation to AnimationManager.EnAnim; End then destroys the owner item and
 * clears the references and delays.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace IxroLia
{
    public class CollectAnimation : BaseAnim
    {
        protected int _ownerId;

        protected Transform _owner;

        protected Item ownerItem;
        protected ItemEntity itemEntity;


        public float XDelay;
        public float YDelay;
        /// <summary>
        /// Goal type as an int index into flyingGoals; SetGoal sets it and TryEnd decrements the
        /// same slot, so TryEnd relies on SetGoal having taken the collectable branch first.
        /// </summary>
        private int IgoalType = 0;
        protected ItemType _goalType;
        public int _goalIndex;
        public Vector3 target;
        public Vector3 MiddlePoint;

        protected int IndexInGroup = 0;
        public Cell refCell = null;

        protected float GoalImageScale = 1;
        protected AutoEaseType GoalCurveType = AutoEaseType.OutQuad;

        public override AnimType animType { get { return AnimType.CollectNormal; } }
        public override bool needUpdate { get { return false; } }
        public override int level { get { return 5; } }
        /// <summary>
        /// Resolves the entity, its item, transform and current cell from the id in one step, so
        /// the entity must already be registered with LevelEntityManager when this is assigned.
        /// </summary>
        public override int ownerId { get { return _ownerId; } set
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

        public void SetGoal(ItemType goalType)
        {
            //这里的目标不用再增加延迟时间了，由效果后溅射的延迟时间来控制。
            if (LevelManager.Instance.CanBeCollected((int)goalType))
            {
                XDelay = 0;
                YDelay = 0;
                IgoalType = (int)goalType;
                LevelManager levelMgr = LevelManager.Instance;
                //预先进行目标减少
                levelMgr.PreCheckDecreaseGoal(IgoalType);

                //目标冒气泡
                levelMgr.OnItemExplorde(IgoalType);
                //计算同图标同颜色的第几位的飞行元素
                IndexInGroup = levelMgr.flyingGoals[IgoalType]++;
                //暂停生成对应目标
                levelMgr.StopRefillIfNeeded(IgoalType);
                _goalType = goalType;
                _goalIndex = levelMgr.GetGoalIndex((int)goalType);
                target = ScreenPosManager.Instance.GetGoalPos(_goalIndex);
                // Balanced by the DecreaseStatAnimtion in TryEnd once the flight finishes.
                FallManager.Instance.IncreaseStatAnimtion();
                GoalImageScale = GetScaleByType(goalType);
                CollectManager.Instance.AppendAnimation(this);
            }
            else
            {
                // The count is raised here as well; the no-goal path ends through DelayDie
                // without calling TryEnd, so OnPlayNoGoalAnimation lowers it again.
                FallManager.Instance.IncreaseStatAnimtion();
                TaskManager.Instance.CreateTask(OnPlayDelayNoGoalAnimation());
            }
        }

        /// <summary>
        /// pos计算动画的元素上的第XDelay个格子
        /// </summary>
        public void InsertDelays(CollectElement c)
        {

            // Derives stagger delays from refCell's place inside the collect element: YDelay
            // counts rows down from the column's lowest Y, XDelay counts columns from the start
            // side. With MinX 2, MaxX 6 and refCell.X 3, XDelay is 1 from the left, or 6 - 2 - 1 =
            // 3 when the element starts from the right.
            int posY = c.MinYForX(refCell.X);
            YDelay = refCell.Y - posY;
            XDelay = refCell.X - c.MinX;
            if (!c.StartFromLeft)
            {
                XDelay = c.MaxX - c.MinX - XDelay;
            }
        }


        /// <summary>
        /// Icon scale stored in GoalImageScale: the six solid colours and the carrot give 0.8, the
        /// small bird 0.9, the big bird 0.5, and every other type 1.
        /// </summary>
        float GetScaleByType(ItemType goalType)
        {
            switch (goalType)
            {
                case ItemType.SolidColor1:
                case ItemType.SolidColor2:
                case ItemType.SolidColor3:
                case ItemType.SolidColor4:
                case ItemType.SolidColor5:
                case ItemType.SolidColor6:
                    return 0.8f;
                case ItemType.SmallBird:
                    return 0.9f;
                case ItemType.BigBird:
                    return 0.5f;
                case ItemType.Carrot:
                    return 0.8f;
                default:
                    return 1;
            }

        }

        public virtual void StartAnimtion()
        {
        }
        public override void Start()
        {
        }

        /// <summary>
        /// Waits 0.05 seconds through TaskManager before the overridable no-goal animation starts.
        /// </summary>
        IEnumerator OnPlayDelayNoGoalAnimation()
        {
            yield return TaskManager.Instance.GetWaitForSecond(0.05f);
            OnPlayNoGoalAnimation();
        }

        public virtual void OnPlayNoGoalAnimation()
        {
            FallManager.Instance.DecreaseStatAnimtion();
            TaskManager.Instance.CreateTask(DelayDie());
        }

        public override void Update()
        {
        }

        /// <summary>
        /// Called when the flight reaches the goal; on boss levels it first plays a BossHurt effect
        /// at the item's transform.
        /// </summary>
        public virtual void TryEnd()
        {
            if (LevelManager.Instance.IsBossLevel())
            {
                EffectEntity eff = EffectManager.Instance.ShowEffectTo(GameEffectType.BossHurt, itemEntity.transform);
                eff.PlayOnce();
            }
            // Releases the slot counted in SetGoal, so later flyers of the same goal type are
            // numbered from a smaller count.
            LevelManager.Instance.flyingGoals[IgoalType]--;
            FallManager.Instance.DecreaseStatAnimtion();
            TaskManager.Instance.CreateTask(DelayDie());
        }
        public virtual void OnEnd()
        {
        }

        /// <summary>
        /// Holds the animation for 0.1 seconds before passing it to AnimationManager.EnAnim.
        /// </summary>
        public IEnumerator DelayDie()
        {
            yield return new WaitForSeconds(0.1f);
            AnimationManager.Instance.EnAnim(this);
        }
    }
}
