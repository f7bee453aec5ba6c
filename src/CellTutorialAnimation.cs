/*
 * A WrongMove animation that shakes an item entity by tweening its local Z rotation to +5 and -5
 * degrees twice and back to 0. It runs 0.335 s in total as one DOTween sequence, then hands itself
 * back to AnimationManager.EnAnim when done. The owner transform must be set before Start, either
 * through the ownerId setter (looked up in LevelEntityManager) or through SetOwerTransform.
 */
using DG.Tweening;
using UnityEngine;

namespace IxroLia
{
    public class CellTutorialAnimation : BaseAnim
    {
        private Sequence _wrongAnimation;

        public override AnimType animType { get { return AnimType.WrongMove; } }

        public override bool needUpdate { get { return false; } }

        public override int level { get { return 1; } }

        private int _ownerId;
        private Transform _owner;
        /// <summary>
        /// Setting the id also resolves the transform right away, so the entity must already exist
        /// in LevelEntityManager.
        /// </summary>
        public override int ownerId { get { return _ownerId; } set { _ownerId = value; _owner = LevelEntityManager.Instance.GetItemEntityById(_ownerId).transform; } }

        public override void Clear()
        {
        }

        public override void End()
        {
            this._owner = null;
            if (this._wrongAnimation != null)
            {
                // Kill(true) completes the running sequence before killing it, so the transform
                // reaches the sequence's final rotation of 0 rather than stopping at an odd angle.
                this._wrongAnimation.Kill(true);
            }
            this._wrongAnimation = null;
        }

        public override void Start()
        {
            if (this._wrongAnimation != null)
            {
                this._wrongAnimation.Kill(true);
            }
            // Two identical wobbles; only the final settle differs (0.04 s then 0.035 s).
            this._wrongAnimation = DOTween.Sequence();
            _wrongAnimation.Append(_owner.DOLocalRotate(new Vector3(0, 0, 5), 0.05f));
            _wrongAnimation.Append(_owner.DOLocalRotate(new Vector3(0, 0, -5), 0.08f));
            _wrongAnimation.Append(_owner.DOLocalRotate(new Vector3(0, 0, 0), 0.04f));

            _wrongAnimation.Append(_owner.DOLocalRotate(new Vector3(0, 0, 5), 0.05f));
            _wrongAnimation.Append(_owner.DOLocalRotate(new Vector3(0, 0, -5), 0.08f));
            _wrongAnimation.Append(_owner.DOLocalRotate(new Vector3(0, 0, 0), 0.035f));
            // The manager is told only when the sequence completes, not when End kills it.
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
            this._owner = onwer;
        }
    }
}
