/*
 * Models a three-layer egg blocker. SetData starts it at three layers, and each TryExplode, at
 * most once per frame, peels one layer, so the third accepted hit reports it as destroyed.
 * Intermediate hits play a layer sound and tell the lazily fetched EggItemEntity to show the new
 * layer. A super magic item sets the count to one first, so one more peel finishes it.
 */
using UnityEngine;

namespace IxroLia{
    public class EggItem : Item
    {
        private EggItemEntity eggItemEntity;
        [HideInInspector]
        public int layerCount = 0;
        public override void SetData(ItemData data)
        {
            base.SetData(data);
            layerCount = 3;
        }
        public override bool CanEffectByNeighber(MatchType sourceType)
        {
            return true;
        }

        public override void OnDropEnded()
        {
            base.OnDropEnded();
            ItemEntity.SquashItemAfterFall();
        }

        public override bool CanShadowDrop()
        {
            return true;
        }
        /// <summary>
        /// Trace from SetData: 3 becomes 2 with the Remove01 sound and Refresh(2), 2 becomes 1 with
        /// Remove02 and Refresh(1), and 1 becomes 0 and returns true.
        /// </summary>
        public override bool TryExplode()
        {
            if (ExFrame == Time.frameCount)
            {
                return false;  //防止一回合内被炸两次
            }
            ExFrame = Time.frameCount;
            layerCount--;
            if (layerCount == 0)
            {
                return true;
            }
            else
            {
                StartTranformationToNewLayer();
                return false;
            }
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
            return AnimType.CollectRat;
        }

        protected override void ShowExStartAnimation()
        {
            SoundManager.Instance.PlayAudioAccos(SoundType.Game_PigPidEgg_Explode, PlayMode.ePlayAndCutOther);
            EffectEntity effect = EffectManager.Instance.ShowEffect(GameEffectType.EGG_DESTORY, curCell);
            effect.PlayOnce();
        }
        protected virtual void StartTranformationToNewLayer()
        {
            if (layerCount == 2)
            {
                SoundManager.Instance.PlayAudioAccos(SoundType.Game_PigPidEgg_Remove01, PlayMode.ePlayAndCutOther);
            }
            else if (layerCount == 1)
            {
                SoundManager.Instance.PlayAudioAccos(SoundType.Game_PigPidEgg_Remove02, PlayMode.ePlayAndCutOther);
            }
            ItemEntity.Refresh(layerCount);
        }
        public override ItemType GetItemType()
        {
            return ItemType.WaterMelon;
        }
        /// <summary>
        /// Looked up through LevelEntityManager and cached. The as-cast leaves it null when the
        /// bound entity is not an EggItemEntity, and in that case the lookup is retried on the next
        /// access.
        /// </summary>
        EggItemEntity ItemEntity
        {
            get
            {
                if (eggItemEntity == null)
                {
                    eggItemEntity = LevelEntityManager.Instance.GetItemEntity(this) as EggItemEntity;
                }
                return eggItemEntity;
            }
        }

        public override void ExplodeBySuperMagicItem()
        {
            layerCount = 1;
            base.ExplodeBySuperMagicItem();
        }
    }
}
