/*
 * Defines a two-layer clock bird board item. SetData starts it at two layers. The first hit
 * through TryExplode removes a layer and has the cached ClockBirdItemEntity reveal the bird, and
 * the next hit plays the destroy effect and returns true. TryCollect spawns a separate
 * CollectClockBird item on the same cell, starts its fly animation and hands it to the
 * AnimationManager collect queue.
 */
using UnityEngine;

namespace IxroLia
{

    public class ClockBird : Item
    {
        private ClockBirdItemEntity crateItemEntity;

        [HideInInspector]
        public int layerCount;
        public ClockBird()
        {
        }

        public override void SetData(ItemData data)
        {
            base.SetData(data);
            // Every new data set restarts the item at two layers.
            this.layerCount = 2;
        }

        public override bool CanEffectByNeighber(MatchType sourceType)
        {
            return true;
        }

        public override bool CanCastShadow()
        {
            return true;
        }

        public override bool CanCollect()
        {
            return true;
        }

        public override bool PlayNoGoalAni()
        {
            return true;
        }

        public override AnimType GetShouJiType()
        {
            return AnimType.CollectClockBird;
        }

        public override void TryCollect(bool destory=true)
        {
            AnimationManager.Instance.KillAnimById(this.id);
            Cell currCell = this.curCell;

            // The flying bird is a new item on the same cell, so its entity carries the collect
            // animation, not this item's entity.
            CollectItem collect = LevelManager.Instance.CreateItem(ItemType.CollectClockBird, TileId.None, currCell) as CollectItem;
            CollectItemEntity collectItemEntity = LevelEntityManager.Instance.GetItemEntity(collect) as CollectItemEntity;
            collect.SetCell(this.curCell);
            Animator ani = collectItemEntity.transform.Find("Container").GetComponent<Animator>();
            ani.speed = 1.7f;
            ani.SetTrigger("Fly");

            AnimationManager.Instance.AppendCollectAnimation(collect, this.GetShouJiType(), GetItemType());

            this.SetEx(true);
            this.PlayExSound();
            ShowExStartAnimation();

            if (destory)
            {
                this.Destory(false);
            }

        }

        public override void PlayExSound()
        {
            SoundManager.Instance.PlayAudioAccos(SoundType.Game_ClockBrid_Explode, PlayMode.ExpendSound);
        }

        public override bool TryExplode()
        {
            // Only one hit counts per frame; a second call in the same frame returns false without
            // changing layers.
            if (this.ExFrame == Time.frameCount)
            {
                return false;
            }
            this.ExFrame = Time.frameCount;

            // With two layers a hit only removes the outer layer and returns false. At one layer
            // it shows the destroy effect and returns true.
            if (layerCount == 1)
            {
                EffectEntity effect = EffectManager.Instance.ShowEffect(GameEffectType.CLOCKBIRD_DESTORY,curCell);
                effect.PlayOnce();
                return true;
            }
            else
            {
                this.layerCount--;
                SoundManager.Instance.PlayAudioAccos(SoundType.Game_ClockBrid_Remove, PlayMode.ExpendSound);
                StartTranformationToNewLayer();
                return false;
            }
        }

        protected virtual void StartTranformationToNewLayer()
        {
            // The entity starts the bird reveal only when the count it receives is 1.
            this.ItemEntity.Refresh(this.layerCount);
        }

        private ClockBirdItemEntity ItemEntity
        {
            get
            {
                // Looked up on first use and then cached.
                if (this.crateItemEntity == null)
                {
                    this.crateItemEntity = LevelEntityManager.Instance.GetItemEntity(this) as ClockBirdItemEntity;
                }
                return this.crateItemEntity;
            }
        }

        public override void ExplodeBySuperMagicItem()
        {
            // Sets the last layer before the base call, which skips the outer-layer step.
            this.layerCount = 1;
            base.ExplodeBySuperMagicItem();
        }
    }
}
