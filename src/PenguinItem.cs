/*
 * Models a collectable, falling board item that takes several hits before it explodes. SetData
 * sets layerCount to 4. TryExplode counts at most one hit per frame: it plays a removal sound and
 * asks the bound PenguinItemEntity to show the remaining layer, or returns true with the explode
 * sound once the count reaches 0. The entity is found through LevelEntityManager on first use and
 * cached.
 */
namespace IxroLia
{
    public class PenguinItem : Item
    {
        public int layerCount;
        private PenguinItemEntity penguinItemEntity;

        public PenguinItem() { }

        public override void SetData(ItemData data)
        {
            base.SetData(data);
            layerCount = 4;
        }

        public override ItemType GetItemType()
        {
            return ItemType.Penguin;
        }

        public override bool CanFall()
        {
            return true;
        }


        public override bool CanEffectByNeighber(MatchType sourceType)
        {
            return true;
        }

        /// <summary>
        /// 企鹅蛋有4层，同一帧内只减少1层，层数减到0时才爆炸
        /// </summary>
        public override bool TryExplode()
        {
            // ExFrame records the last frame that counted, so a second hit in the same frame
            // returns false without touching layerCount.
            if (this.ExFrame == UnityEngine.Time.frameCount)
            {
                return false;
            }
            this.ExFrame = UnityEngine.Time.frameCount;
            // Example: starting from 4, the first three counted hits leave 3, 2 and 1 and return
            // false; the fourth reaches 0 and returns true.
            layerCount--;
            if (layerCount == 0)
            {
                SoundManager.Instance.PlayAudioAccos(SoundType.Game_PenguinEgg_Explode, PlayMode.OnceByFrame, null, 1);

                return true;
            }
            else
            {
                SoundManager.Instance.PlayAudioAccos(SoundType.Game_PenguinEgg_Remove, PlayMode.OnceByFrame, null, 1);
                // Refresh receives the new count, so at 3 the entity switches to its second layer
                // object.
                StartTranformationToNewLayer();
                return false;
            }
        }

        /// <summary>
        /// 切换到新层
        /// </summary>
        protected virtual void StartTranformationToNewLayer()
        {
            ItemEntity.Refresh(layerCount);
        }

        /// <summary>
        /// 企鹅蛋有特殊的爆炸音效，拆出来
        /// </summary>
        public override void PlayExSound()
        {
            // 音效交给 layerCount 的值去处理
        }

        protected override void ShowExStartAnimation()
        {
            var effectEntity = EffectManager.Instance.ShowEffect(GameEffectType.QieDestroy, curCell);
            effectEntity.PlayOnce();
        }

        public override bool CanCollect()
        {
            return true;
        }

        public override void OnDropEnded()
        {
            base.OnDropEnded();
            // The squash bounce plays after the base drop handling.
            this.ItemEntity.SquashItemAfterFall();
        }

        public override AnimType GetShouJiType()
        {
            return AnimType.CollectRat;
        }

        public override void ExplodeBySuperMagicItem()
        {
            // With one layer left, the next counted hit drops layerCount to 0 and returns true.
            this.layerCount = 1;
            base.ExplodeBySuperMagicItem();
        }

        /// <summary>
        /// If the lookup yields null or another entity type, the field stays null and the lookup
        /// repeats on the next access.
        /// </summary>
        private PenguinItemEntity ItemEntity
        {
            get
            {
                if (this.penguinItemEntity == null)
                {
                    this.penguinItemEntity = LevelEntityManager.Instance.GetItemEntity(this) as PenguinItemEntity;
                }
                return penguinItemEntity;
            }
        }
    }
}
