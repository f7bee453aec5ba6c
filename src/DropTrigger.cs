/*
 * Listener for DropAnimation that bounces the landed item's container. OnAnimStart kills any
 * bounce still running. OnAnimEnd builds two decreasing bounces scaled by the landing speed, and
 * End resets the container. Changing ownerId re-resolves the entity and container only when the id
 * actually changes.
 */
using UnityEngine;
using DG.Tweening;

namespace IxroLia
{
	public class DropTrigger : IAnimTrigger
	{
		private bool _ended;
		protected Transform _owner;
		protected ItemEntity _entity;
		protected Sequence _animation;
		private int _ownerId;

        public virtual void OnAnimStart()
        {
			if (_animation != null) _animation.Kill();
		}

        /// <summary>
        /// At the top speed of 3200, t_r is 1, so the first bounce rises 16 units in 0.15s times
        /// TimeScale. The second rises about 5.3 units in a third of that time. At a speed of 1600,
        /// both heights and times are halved.
        /// </summary>
        public virtual void OnAnimEnd(float endSpeed)
        {
			float targetY = _owner.localPosition.y;
			
			_animation = DOTween.Sequence();
			float t_r = endSpeed / DropAnimation.maxSpeed;
			float s = t_r * 20f * 0.8f;
			float t = 0.15f * t_r * GameSpeedManager.Instance.TimeScale;
			
			_animation.Append(_owner.DOLocalMoveY(targetY + s, t).SetEase(Ease.OutSine))
				.Append(_owner.DOLocalMoveY(targetY, t).SetEase(Ease.InSine));

			var s2 = s * 0.333f;

            _animation.Append(_owner.DOLocalMoveY(targetY+s2, t * 0.333f).SetEase(Ease.OutSine))
				.Append(_owner.DOLocalMoveY(targetY, t * 0.333f).SetEase(Ease.InSine));

			_animation.SetEase(Ease.Linear);

			_animation.OnComplete(End);
		}

		public void End()
        {
            if (_ended)
            {
				return;
            }
			// Set before Kill(true) because completing the tween calls End again through
			// OnComplete, and this flag returns that second call early.
			_ended = true;
			_owner = null;
			if (_animation != null) _animation.Kill(true);
			
            _entity.ResetContainer();
			_animation = null;
		}

        public void OnCreate()
        {
			// Re-arms End for the next use, after which it will run once again.
			_ended = false;
        }

        public virtual ListenerType GetListenerType()
        {
			return ListenerType.BoundDrop;
		}

		public bool recycled { get; set; }

        public int ownerId
        {
			get { return _ownerId;}
			set
            {
				// Assigning the same id again keeps the entity and container already resolved.
				if(_ownerId != value)
                {
					_ownerId = value;
					_entity = LevelEntityManager.Instance.GetItemEntityById(_ownerId);
					_owner = _entity.container;
				}
            }
        }
    }
}
