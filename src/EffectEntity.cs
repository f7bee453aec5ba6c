/*
 * Base class for pooled visual effects. Init and OnRecycle reset the same bookkeeping fields and
 * switch the GameObject on or off. Bind attaches the effect to an item's entity by id.
 * ShouldRemove is polled to decide removal: it is true when the effect was cleared, when its bound
 * item entity has gone, or when the removal time has passed in real time. Play, PlayInTime,
 * SetSpeed and SetColorByItem are empty hooks for subclasses.
 */
using UnityEngine;

namespace IxroLia
{
    public class EffectEntity : GameEntity
    {
        public GameEffectType effectType;
        public bool recyled;
        public int bindedItemId;
        public bool binded;
        public float removeTime;
        public float startTime;
        /// <summary>
        /// Set only by ClearBind. It makes ShouldRemove return true at once.
        /// </summary>
        public bool showRemove;

        public EffectEntity()
        {
        }

        public virtual void Init()
        {
            recyled = false;
            bindedItemId = 0;
            binded = false;
            removeTime = 0;
            startTime = 0;
            showRemove = false;
            gameObject.SetActive(true);
            SetLayer(GameLayer.EFFECT);
        }

        public virtual void OnBind()
        {
            SetLayer(GameLayer.EFFECT);
        }

        public virtual void SetColorByItem(Item item)
        {
        }

        public virtual void OnRecycle()
        {
            recyled = true;
            bindedItemId = 0;
            binded = false;
            removeTime = 0;
            startTime = 0;
            SetLayer(GameLayer.EFFECT);
            showRemove = false;
            gameObject.SetActive(false);
        }

        public virtual void Play()
        {

        }

        public virtual void PlayOnce()
        {
            // The default removes the effect after 1 second without playing anything.
            SetRemoveTime(1);
        }

        public virtual void PlayInTime(float time)
        {
        }

        public virtual void ClearBind()
        {
            binded = false;
            bindedItemId = 0;
            SetLayer(GameLayer.EFFECT);
            showRemove = true;
        }

        public virtual bool ShouldRemove()
        {
            if (showRemove)
            {
                return true;
            }
            if (binded)
            {
                // The owner is looked up by id on each poll. Once its item entity is gone, the
                // bound effect reports that it should be removed.
                ItemEntity owner = LevelEntityManager.Instance.GetItemEntityById(bindedItemId);
                if (owner == null)
                {
                    return true;
                }
            }

            // A removeTime of 0 means no timeout. Real time is used, so game time scaling does not
            // stretch it. For example, setting 2.7 at time 10.0 returns true once real time passes
            // 12.7.
            if (removeTime > 0)
            {
                if (Time.realtimeSinceStartup - startTime > removeTime)
                {
                    return true;
                }
            }

            return false;
        }

        public virtual void Bind(Item item)
        {
            binded = true;
            bindedItemId = item.id;
            // If no entity is found, the effect stays marked as bound, so the next ShouldRemove
            // call returns true.
            ItemEntity entity = LevelEntityManager.Instance.GetItemEntityById(bindedItemId);
            if (entity != null)
            {
                BindTranfrom(entity.transform);
            }
        }

        public virtual void BindTranfrom(Transform trans)
        {
            transform.SetParent(trans, false);
            GameTools.Init(transform);
            gameLayer = GameLayer.EMPTY;
        }

        public void SetRemoveTime(float time)
        {
            // Each call restarts the clock from now.
            startTime = Time.realtimeSinceStartup;
            removeTime = time;
        }

        public virtual void SetSpeed(float speed)
        {

        }
    }
}
