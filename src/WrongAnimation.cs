/*
 * Plays a short shake on one level item: two 15-degree left-right tilts, with a shrink to 0.93
 * scale at the start and a return to scale 1 at the end. The owner transform is needed before
 * Start. Setting ownerId looks it up through LevelEntityManager, and SetOwerTransform sets it
 * directly. Every step's duration is multiplied by GameSpeedManager's TimeScale. When the sequence
 * finishes, RemoveWrongAnimation hands this instance to AnimationManager.EnAnim. End kills any
 * running sequence and drops both references.
 */
using DG.Tweening;
using UnityEngine;

namespace IxroLia
{
    public class WrongAnimation : BaseAnim
    {
        private Sequence _wrongAnimation;
        private Transform _owner;
        private int _ownerId;
        
        public WrongAnimation()
        {
        }

        #region PUBLIC


        public override AnimType animType
        {
            get { return AnimType.WrongMove; }
        }

        public override bool needUpdate
        {
            get { return false; }
        }

        public override int level
        {
            get { return 1; }
        }

        public override int ownerId
        {
            get { return _ownerId; }
            set
            {
                _ownerId = value;
                // The lookup runs as soon as the id is assigned, so the entity must already be
                // registered with LevelEntityManager at that point.
                _owner = LevelEntityManager.Instance.GetItemEntityById(_ownerId).transform;
            }
        }

        public override void Clear()
        {
        }

        public override void End()
        {
            _owner = null;
            if (null != _wrongAnimation)
                _wrongAnimation.Kill(true);
            _wrongAnimation = null;
        }

        public override void Start()
        {
            if (null != _wrongAnimation)
                _wrongAnimation.Kill(true);
            _wrongAnimation = DOTween.Sequence();
            // The steps add up to 0.035 + 0.07 + 0.035 + 0.035 + 0.07 + 0.035 = 0.28 × TimeScale,
            // which is 0.28 seconds when TimeScale is 1.
            _wrongAnimation.Append(_owner.DOLocalRotate(new Vector3(0, 0, 15),
                0.035f * GameSpeedManager.Instance.TimeScale));
            // Join runs the shrink in parallel with the first tilt instead of after it.
            _wrongAnimation.Join(_owner.DOScale(0.93f, 0.035f * GameSpeedManager.Instance.TimeScale));
            _wrongAnimation.Append(_owner.DOLocalRotate(new Vector3(0, 0, -15),
                0.07f * GameSpeedManager.Instance.TimeScale));
            _wrongAnimation.Append(_owner.DOLocalRotate(new Vector3(0, 0, 0), 0.035f * GameSpeedManager.Instance.TimeScale));
            _wrongAnimation.Append(_owner.DOLocalRotate(new Vector3(0, 0, 15),
                0.035f * GameSpeedManager.Instance.TimeScale));
            _wrongAnimation.Append(_owner.DOLocalRotate(new Vector3(0, 0, -15),
                0.07f * GameSpeedManager.Instance.TimeScale));
            _wrongAnimation.Append(_owner.DOLocalRotate(new Vector3(0, 0, 0), 0.035f * GameSpeedManager.Instance.TimeScale));
            // This scale restore is joined to the last return to 0 degrees, so both end together.
            _wrongAnimation.Join(_owner.DOScale(1f, 0.035f * GameSpeedManager.Instance.TimeScale));
            // The completion callback is the only point in this class where the instance is handed
            // back to AnimationManager.
            _wrongAnimation.OnComplete(RemoveWrongAnimation);
        }

        private void RemoveWrongAnimation()
        {
            AnimationManager.Instance.EnAnim(this);
        }

        public override void Update()
        {
        }

        public void SetOwerTransform(Transform onwer)
        {
            // This replaces the transform only; _ownerId keeps its previous value.
            _owner = onwer;
        }

        #endregion
    }
}
