/*
 * Animates an item moving to a target cell for the magic cube prop. Setting ownerId resolves the
 * owner's transform and item, which MoveTO needs. MoveTO raises five block counters on FallManager
 * and LevelManager, tweens the owner, and moves the item to the target cell partway through. End
 * lowers the same five counters and clears the references.
 */
using UnityEngine;
using DG.Tweening;

namespace IxroLia
{
    public class CubeAnimation : BaseAnim
    {
        private Cell _target;

        private int _ownerId;
        private Transform _owner;

        private Item _ownerItem;

        public override AnimType animType
        {
            get { return AnimType.Cube; }
        }

        public override bool needUpdate
        {
            get { return false; }
        }

        public override int level
        {
            get { return 5; }
        }

        public override int ownerId
        {
            get
            {
                return _ownerId;
            }
            // Must be set before MoveTO, since it supplies the transform and the item that the
            // move uses.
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
            FallManager.Instance.DecreaseStatAnimtion();
            FallManager.Instance.DecreaseItemAnimtion();
            FallManager.Instance.DecreaseFallBlock();
            LevelManager.Instance.DecreaseBlock();
            LevelManager.Instance.DecreaseBossBlock();
            _ownerItem = null;
            _owner = null;
            _target = null;
        }

        public override void Start()
        {
        }

        public void MoveTO(Cell target)
        {
            _target = target;
            CellEntity cellEntity = LevelEntityManager.Instance.GetCellEntity(target);
            Vector3 pos = cellEntity.transform.localPosition;
            // Each Increase here is matched by a Decrease in End; until End runs, these counters
            // stay raised.
            FallManager.Instance.IncreaseItemAnimtion();
            FallManager.Instance.IncreaseStatAnimtion();
            FallManager.Instance.IncreaseFallBlock();
            LevelManager.Instance.IncreaseBlock();
            LevelManager.Instance.IncreaseBossBlock();
            Sequence seq = DOTween.Sequence();
            // With TimeScale 1, the sequence waits 0.3 s and then moves over 1 s, ending at 1.3 s.
            Tweener tweener =
                _owner.DOLocalMove(pos, 1 * GameSpeedManager.Instance.TimeScale, false)
                    .SetEase(Ease.InOutBack)
                    .OnComplete(EndAnimation);
            // Sets the InOutBack overshoot amount, which makes the move swing past its path at
            // both ends.
            tweener.easeOvershootOrAmplitude = 1.56f;
            seq.AppendInterval(0.3f * GameSpeedManager.Instance.TimeScale);
            seq.Append(tweener);
            // At 0.5 s (scaled), while the move is still running, the item leaves its old cell and
            // is placed in the target cell, so the board state changes before the visual move
            // ends.
            seq.InsertCallback(0.5f * GameSpeedManager.Instance.TimeScale, () =>
            {
                SoundManager.Instance.Play(SoundType.Game_UsingProp_MagicCube,PlayMode.Oneshot); 
                _ownerItem.LevelCell();
                _ownerItem.SetCell(_target);
                _target.SetItem(_ownerItem);
            });
        }

        private void EndAnimation()
        {
            // Hands the finished animation back to AnimationManager.
            AnimationManager.Instance.EnAnim(this);
        }

        public override void Update()
        {
        }
    }
}
