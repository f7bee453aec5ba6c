/*
 * Tip pulse for a solid-colour level item. Setting ownerId looks up the entity and saves its
 * material. Start swaps in the shared LightUI material and twice shrinks the item to 0.95 scale
 * and back while ramping the material's _Brightness between 0 and 0.18. When the sequence
 * completes, the material is set to null and the animation is handed to AnimationManager; End
 * restores the saved material and kills the sequence.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class TipAnimation : BaseAnim
    {
        /// <summary>
        /// Shared by every instance, so one tip's brightness changes every item showing this
        /// material at the same time.
        /// </summary>
        public static Material mater = new Material(Shader.Find("UI/LightUI"));

        private Material oldmMterial;

        public override AnimType animType
        {
            get { return AnimType.Tip; }
        }

        public override bool needUpdate
        {
            get { return false; }
        }

        public override int level
        {
            get { return 1; }
        }

        private Sequence _wrongAnimation;

        private int _ownerId;
        /// <summary>
        /// ownerId must be set before Start, which uses the entity and transform resolved here.
        /// </summary>
        public override int ownerId
        {
            get { return _ownerId; }
            set
            {
                _ownerId = value;
                itemEntity = LevelEntityManager.Instance.GetItemEntityById(_ownerId) as SolidColorItemEntity;
                _owner = itemEntity.transform;
                oldmMterial = itemEntity.render.material;
            }
        }

        private Transform _owner;
        private SolidColorItemEntity itemEntity;

        public override void Clear() { }

        public override void End()
        {
            itemEntity.render.material = oldmMterial;
            _owner = null;
            itemEntity = null;
            // itemEntity is cleared before the kill, so if completion runs RemoveWrongAnimation it
            // returns early.
            if(_wrongAnimation != null)
                _wrongAnimation.Kill(true);
            _wrongAnimation = null;
        }

        public override void Start()
        {
            if (_wrongAnimation != null)
                _wrongAnimation.Kill(true);
            itemEntity.render.material = mater;
            _wrongAnimation = DOTween.Sequence();
            // Join makes each brightness tween run alongside the scale step just appended. The
            // sequence has four steps of 0.5 × TimeScale each, for example 2 s at TimeScale 1.
            _wrongAnimation.Append(_owner.DOScale(0.95f, 0.5f * GameSpeedManager.Instance.TimeScale));
            _wrongAnimation.Join(DOVirtual.Float(0, 0.18f, (float)0.5 * GameSpeedManager.Instance.TimeScale, OnMaterUpdate).SetEase(Ease.Linear));
            _wrongAnimation.Append(_owner.DOScale(1.0f, 0.5f * GameSpeedManager.Instance.TimeScale));
            _wrongAnimation.Join(DOVirtual.Float(0.18f, 0, (float)0.5 * GameSpeedManager.Instance.TimeScale, OnMaterUpdate).SetEase(Ease.Linear));
            _wrongAnimation.Append(_owner.DOScale(0.95f, 0.5f * GameSpeedManager.Instance.TimeScale));
            _wrongAnimation.Join(DOVirtual.Float(0, 0.18f, (float)0.5 * GameSpeedManager.Instance.TimeScale, OnMaterUpdate).SetEase(Ease.Linear));
            _wrongAnimation.Append(_owner.DOScale(1.0f, 0.5f * GameSpeedManager.Instance.TimeScale));
            _wrongAnimation.Join(DOVirtual.Float(0.18f, 0, (float)0.5 * GameSpeedManager.Instance.TimeScale, OnMaterUpdate).SetEase(Ease.Linear));
            _wrongAnimation.OnComplete(RemoveWrongAnimation);
        }

        void OnMaterUpdate(float f)
        {
            mater.SetFloat("_Brightness", f);
        }

        /// <summary>
        /// Returns early if End has already cleared the entity.
        /// </summary>
        private void RemoveWrongAnimation()
        {
            if (itemEntity == null)
                return;
            itemEntity.render.material = null;
            AnimationManager.Instance.EnAnim(this);
        }

        public override void Update() { }

        /// <summary>
        /// Replaces only the transform; the entity and the saved material stay those chosen through
        /// ownerId.
        /// </summary>
        public void SetOwerTransform(Transform onwer)
        {
            _owner = onwer;
        }
    }
}
