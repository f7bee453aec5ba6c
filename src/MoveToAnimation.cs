/*
 * Tweens one item's transform to a target cell with DOTween. MoveTO raises the fall,
 * item-animation and boss counters, and End lowers them again. When the tween completes, a
 * SolidColorItem whose match type the collector accepts is placed on the target cell for a
 * collection attempt, and the animation is then handed to AnimationManager. End kills the tween
 * and destroys the owner item. ownerId must be set before MoveTO, because its setter resolves the
 * transform that MoveTO moves.
 */
using UnityEngine;
using DG.Tweening;

namespace IxroLia
{
    /// <summary>
    /// 把物品移动到某个位置.
    /// </summary>
    public class MoveToAnimation : BaseAnim
    {
        Cell _targetCell;
        Tweener _animation;
        int _ownerId;
        Transform _owner;
        Item _ownerItem;

        public MoveToAnimation() { }

        public override AnimType animType
        {
            get { return AnimType.MoveToSpecial;}
        }

        public override bool needUpdate
        {
            get { return false; }
        }

        public override int level
        {
            get { return 20; }
        }

        public override int ownerId
        {
            get { return _ownerId; }
            // Setting the id looks up the item entity straight away and caches its transform and
            // item.
            set 
            { 
                _ownerId = value;
                ItemEntity itemEntity = LevelEntityManager.Instance.GetItemEntityById(_ownerId);
                _owner = itemEntity.transform;
                _ownerItem = itemEntity.item;
            }
        }

        public override void Clear()
        {
        }

        public override void End()
        {
            // These three decrements undo the three increments made in MoveTO, so the counters
            // stay balanced only if End runs once for each MoveTO.
            FallManager.Instance.DecreaseFallBlock();
            FallManager.Instance.DecreaseItemAnimtion();
            LevelManager.Instance.DecreaseBossBlock();

            if (_animation != null)
                _animation.Kill(true);
            _animation = null;
            if (_ownerItem != null)
            {
                _ownerItem.CheckAddFlag();
                _ownerItem.Destory(true);
            }
            _ownerItem = null;
            _owner = null;
        }

        public override void Start()
        {
        }

        public void MoveTO(Cell target)
        {
            _targetCell = target;
            CellEntity entity = LevelEntityManager.Instance.GetCellEntity(target);
            Vector3 pos = entity.transform.position;

            if (_animation != null)
                _animation.Kill(true);
            // The duration scales with TimeScale, so a TimeScale of 2 gives 0.6 s. A second call
            // kills the running tween before starting a new one.
            _animation = _owner.DOMove(pos, 0.3f * GameSpeedManager.Instance.TimeScale).SetEase(Ease.InBack);
            _animation.easeOvershootOrAmplitude = 3.03f;
            _animation.OnComplete(EndAnimation);

            FallManager.Instance.IncreaseItemAnimtion();
            FallManager.Instance.IncreaseFallBlock();
            LevelManager.Instance.IncreaseBossBlock();
        }

        private void EndAnimation()
        {
            if (_ownerItem is SolidColorItem && CollectorItemsController.Instance.CanBeCollected(_ownerItem.GetMatchType()))
            {
                BlockEnd = true;
                // curCell points at the target cell only while TryCollectToItem runs, with
                // BlockEnd raised, and both are reset right afterwards.
                _ownerItem.curCell = _targetCell;
                _ownerItem.TryCollectToItem(true, true);
                _ownerItem.curCell = null;
                BlockEnd = false;
            }
            _targetCell = null;
            AnimationManager.Instance.EnAnim(this);
        }

        public override void Update()
        {
        }
    }
}
