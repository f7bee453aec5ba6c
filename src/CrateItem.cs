/*
 * Board crate with one to four layers. The tile id sets the starting count, and each explosion in
 * a new frame peels off one layer and refreshes the entity. Only the last layer lets the crate
 * actually explode. The crate never falls or accepts touches, and it reacts to neighbouring
 * matches.
 */
using UnityEngine;

namespace IxroLia
{
    public class CrateItem : Item
    {
        /// <summary>
        /// Cached by the ItemEntity property on first use.
        /// </summary>
        private CrateItemEntity crateItemEntity;

        [HideInInspector]
        public int layerCount;

        /// <summary>
        /// Starting layer count, copied from layerCount in SetData.
        /// </summary>
        public int baseLayerCount = 1;

        private CrateItemEntity ItemEntity
        {
            get
            {
                // Looked up lazily; it stays null if the entity is not a CrateItemEntity, in which
                // case it is looked up again on the next access.
                if (crateItemEntity == null)
                {
                    crateItemEntity =
                        LevelEntityManager.Instance.GetItemEntity(this) as
                            CrateItemEntity;
                }
                return crateItemEntity;
            }
        }

        public override void SetData(ItemData data)
        {
            base.SetData(data);
            // Each layer tile maps to a count one above its own number: CrateLayer1 gives 2,
            // CrateLayer2 gives 3, CrateLayer3 gives 4, and any other tile gives 1.
            layerCount = 1;
            TileId tileId = GetTileId();
            if (tileId == TileId.CrateLayer1)
            {
                layerCount = 2;
            }
            else if (tileId == TileId.CrateLayer2)
            {
                layerCount = 3;
            }
            else if (tileId == TileId.CrateLayer3)
            {
                layerCount = 4;
            }

            baseLayerCount = layerCount;
        }

        public override bool CanFall()
        {
            return false;
        }

        public override bool Touchable()
        {
            return false;
        }

        public override bool CanShadowDrop()
        {
            return true;
        }

        public override bool CanEffectByNeighber(MatchType sourceType)
        {
            return true;
        }

        /// <summary>
        /// Empty override, so no sound is played from here; the crate's explode sound comes from
        /// ShowExStartAnimation.
        /// </summary>
        public override void PlayExSound()
        {
        }

        public override bool TryExplode()
        {
            // ExFrame guards against several hits in the same frame; only the first one counts.
            if (ExFrame == Time.frameCount)
            {
                return false;
            }
            ExFrame = Time.frameCount;
            // Returns true only on the last layer. For example, a crate with 3 layers needs three
            // hits in separate frames: the first two drop it to 2 and then to 1, and the third
            // returns true.
            if (layerCount == 1)
            {
                return true;
            }
            layerCount--;
            StartTranformationToNewLayer();
            return false;
        }

        protected override void ShowExStartAnimation()
        {
            SoundManager.Instance.PlayAudioAccos(SoundType.Game_Crate_Explode, PlayMode.Oneshot);
            var effect = EffectManager.Instance.ShowEffect(GameEffectType.CRATE, curCell);
            effect.PlayOnce();
        }

        protected virtual void StartTranformationToNewLayer()
        {
            if (this.layerCount > 0)
            {
                SoundManager.Instance.PlayAudioAccos(SoundType.Game_Crate_Remove, PlayMode.Oneshot);
                AniHelper.SimpleShake(ItemEntity.container, 8, 0.033f, 7);
                // The effect depends on the count left after the hit: 3 shows CRATE_4, 2 shows
                // CRATE_3 and 1 shows CRATE_2.
                switch (this.layerCount)
                {
                    case 3:
                        var effect = EffectManager.Instance.ShowEffect(GameEffectType.CRATE_4, curCell);
                        effect.PlayOnce();
                        break;
                    case 2:
                        effect = EffectManager.Instance.ShowEffect(GameEffectType.CRATE_3, curCell);
                        effect.PlayOnce();
                        break;
                    case 1:
                        effect = EffectManager.Instance.ShowEffect(GameEffectType.CRATE_2, curCell);
                        effect.PlayOnce();
                        break;
                }
            }
            // Refresh runs even when layerCount is 0 or below, so the sprite always follows the
            // current count.
            ItemEntity.Refresh();
        }

        public override void ExplodeBySuperMagicItem()
        {
            // Forces the last layer, so the crate is treated as fully broken however many layers
            // it had.
            this.layerCount = 1;
            base.ExplodeBySuperMagicItem();
        }
    }
}
