/*
 * Plays one jump of an item's container, a rise and grow, a fall, then a small bounce, as a
 * DOTween sequence rather than through per-frame Update. Setting ownerId resolves the item entity
 * and caches its transform and container, so it must happen before StartWithForce. When the
 * sequence completes, RemoveAnimation hides the entity's rect shadow and hands this object back to
 * AnimationManager. End kills the sequence, resets the container and clears the cached references.
 */
using UnityEngine;
using DG.Tweening;

namespace IxroLia
{
    public class JumpAnimtion : BaseAnim
    {
        private int _ownerId = 0;
        protected Transform _owner;
        protected Transform _container;
        protected Item ownerItem = null;
        protected ItemEntity itemEntity;
        private int _force = 0;
        private Sequence _sequence;

        public override AnimType animType
        {
            get
            {
                return AnimType.Jump;
            }
        }

        public override bool needUpdate
        {
            get
            {
                return false;
            }
        }

        public override int level
        {
            get
            {
                return 25;
            }
        }

        /// <summary>
        /// Looks up the entity by id and reads its item, transform and container. A missing entity
        /// throws at itemEntity.item.
        /// </summary>
        public override int ownerId
        {
            get
            {
                return _ownerId;
            }
            set
            {
                _ownerId = value;
                itemEntity = LevelEntityManager.Instance.GetItemEntityById(_ownerId);
                ownerItem = itemEntity.item;
                _owner = itemEntity.transform;
                _container = itemEntity.container;
            }
        }

        public override void Clear()
        {

        }

        /// <summary>
        /// Kill(true) completes the sequence before killing it, so the container snaps to its final
        /// position and scale. Then ResetContainer runs.
        /// </summary>
        public override void End()
        {
            if (_sequence != null)
            {
                _sequence.Kill(true);
            }
            if (itemEntity != null)
            {
                itemEntity.ResetContainer();
            }
            ownerItem = null;
            itemEntity = null;
            _container = null;
        }

        private void RemoveAnimation()
        {
            if (itemEntity != null)
            {
                itemEntity.HidenRectShadow();
            }
            AnimationManager.Instance.EnAnim(this);
        }

        /// <summary>
        /// Example: force 2 and cellY 4 give a 0.05 s delay, a rise to y=160 with scale 1.2 over
        /// 0.25 s, a 0.1 s hold, a drop to 0 and scale 1, a bounce to y=8 and scale 1.01, and a
        /// return to 0. Every duration is multiplied by TimeScale, so a larger TimeScale makes the
        /// jump last longer.
        /// </summary>
        public void StartWithForce(int force,int cellY)
        {
            _force = force;
            _sequence = DOTween.Sequence();

            float targetY = 100 + force * 30;
            float targetScale = cellY * 0.05f;



            float readyTime = _force * 0.025f;
            _sequence.AppendInterval(readyTime * GameSpeedManager.Instance.TimeScale);
            _sequence.Append(_container.DOLocalMoveY(targetY, 0.25f * GameSpeedManager.Instance.TimeScale));
            _sequence.Join(_container.DOScale(1 + targetScale, 0.25f * GameSpeedManager.Instance.TimeScale));

            _sequence.AppendInterval(0.1f * GameSpeedManager.Instance.TimeScale);
            _sequence.Append(_container.DOLocalMoveY(0, 0.25f * GameSpeedManager.Instance.TimeScale));
            _sequence.Join(_container.DOScale(1, 0.25f * GameSpeedManager.Instance.TimeScale));

            // The bounce height is always 5% of the peak, so it grows with force.
            _sequence.Append(_container.DOLocalMoveY(targetY * 0.05f, 0.1f * GameSpeedManager.Instance.TimeScale));
            _sequence.Join(_container.DOScale(1.01f, 0.1f * GameSpeedManager.Instance.TimeScale));


            _sequence.Append(_container.DOLocalMoveY(0, 0.1f * GameSpeedManager.Instance.TimeScale));
            _sequence.Join(_container.DOScale(1, 0.1f * GameSpeedManager.Instance.TimeScale));
            _sequence.OnComplete(RemoveAnimation);
        }

        private void ShowShadow()
        {

        }

        public override void Update()
        {
        }

        public override void Start()
        {
        }
    }
}
