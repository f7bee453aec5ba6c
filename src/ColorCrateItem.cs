/*
 * Models a colored crate on the board that never falls, can't be tapped and is damaged only by
 * neighboring matches of its own color. SetData derives both the color and the number of layers (1
 * to 4) from the tile id. TryExplode peels one layer per frame until the last layer, which reports
 * destruction. Each peel plays a shake and a fragment effect and asks the bound
 * ColorCrateItemEntity to redraw, and that entity reads layerCount and matchType back from this
 * item to pick its sprite. The entity is found lazily through LevelEntityManager and cached.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    public class ColorCrateItem : Item
    {       
        /// <summary>
        /// Color this crate belongs to; set from the tile id in SetData and read by the entity and
        /// the effects to pick sprites and tints.
        /// </summary>
        public MatchType matchType;
        private ColorCrateItemEntity crateItemEntity;

        /// <summary>
        /// Remaining layers; TryExplode destroys the crate only when this is 1, and the entity's
        /// sprite suffix comes from it.
        /// </summary>
        [HideInInspector]
        public int layerCount; //层级

        public ColorCrateItem()
        {
        }

        public override ItemType GetItemType()
        {
            return ItemType.ColoredCrate;
        }

        public override MatchType GetColorMatchType()
        {
            return this.matchType;
        }

        public override void SetData(ItemData data)
        {
            base.SetData(data);

            // Each color has four tile ids with suffixes 0 to 3. The first switch takes the color
            // from the id and the second takes a layer count of suffix plus one, e.g.
            // ColorCrateRed2 gives Red with 3 layers.
            TileId id = this.GetTileId();
            switch (id)
            {
                case TileId.ColorCrateBlue0:
                    matchType = MatchType.Blue;
                    break;
                case TileId.ColorCrateGreen0:
                    matchType = MatchType.Green;
                    break;
                case TileId.ColorCratePurple0:
                    matchType = MatchType.Purple;
                    break;
                case TileId.ColorCrateOrange0:
                    matchType = MatchType.Orange;
                    break;
                case TileId.ColorCrateRed0:
                    matchType = MatchType.Red;
                    break;
                case TileId.ColorCrateYellow0:
                    matchType = MatchType.Yellow;
                    break;
                case TileId.ColorCrateBlue1:
                    matchType = MatchType.Blue;
                    break;
                case TileId.ColorCrateGreen1:
                    matchType = MatchType.Green;
                    break;
                case TileId.ColorCratePurple1:
                    matchType = MatchType.Purple;
                    break;
                case TileId.ColorCrateOrange1:
                    matchType = MatchType.Orange;
                    break;
                case TileId.ColorCrateRed1:
                    matchType = MatchType.Red;
                    break;
                case TileId.ColorCrateYellow1:
                    matchType = MatchType.Yellow;
                    break;
                case TileId.ColorCrateBlue2:
                    matchType = MatchType.Blue;
                    break;
                case TileId.ColorCrateGreen2:
                    matchType = MatchType.Green;
                    break;
                case TileId.ColorCratePurple2:
                    matchType = MatchType.Purple;
                    break;
                case TileId.ColorCrateOrange2:
                    matchType = MatchType.Orange;
                    break;
                case TileId.ColorCrateYellow3:
                    matchType = MatchType.Yellow;
                    break;
                case TileId.ColorCrateRed3:
                    matchType = MatchType.Red;
                    break;
                case TileId.ColorCrateRed2:
                    matchType = MatchType.Red;
                    break;
                case TileId.ColorCrateYellow2:
                    matchType = MatchType.Yellow;
                    break;
                case TileId.ColorCrateBlue3:
                    matchType = MatchType.Blue;
                    break;
                case TileId.ColorCrateGreen3:
                    matchType = MatchType.Green;
                    break;
                case TileId.ColorCratePurple3:
                    matchType = MatchType.Purple;
                    break;
                case TileId.ColorCrateOrange3:
                    matchType = MatchType.Orange;
                    break;
                // Unknown ids log and fall back to MatchType.None, which none of the six colors
                // equals in CanEffectByNeighber.
                default:
                    Debug.Log("ColorCrateItem type is error :" + id);
                    matchType = MatchType.None;
                    break;
            }


            switch (id)
            {
                case TileId.ColorCrateBlue0:
                    layerCount = 1;
                    break;
                case TileId.ColorCrateGreen0:
                    layerCount = 1;
                    break;
                case TileId.ColorCratePurple0:
                    layerCount = 1;
                    break;
                case TileId.ColorCrateOrange0:
                    layerCount = 1;
                    break;
                case TileId.ColorCrateYellow0:
                    layerCount = 1;
                    break;
                case TileId.ColorCrateRed0:
                    layerCount = 1;
                    break;
                case TileId.ColorCrateBlue1:
                    layerCount = 2;
                    break;
                case TileId.ColorCrateGreen1:
                    layerCount = 2;
                    break;
                case TileId.ColorCratePurple1:
                    layerCount = 2;
                    break;
                case TileId.ColorCrateOrange1:
                    layerCount = 2;
                    break;
                case TileId.ColorCrateYellow1:
                    layerCount = 2;
                    break;
                case TileId.ColorCrateRed1:
                    layerCount = 2;
                    break;
                case TileId.ColorCrateBlue2:
                    layerCount = 3;
                    break;
                case TileId.ColorCrateGreen2:
                    layerCount = 3;
                    break;
                case TileId.ColorCratePurple2:
                    layerCount = 3;
                    break;
                case TileId.ColorCrateOrange2:
                    layerCount = 3;
                    break;
                case TileId.ColorCrateYellow2:
                    layerCount = 3;
                    break;
                case TileId.ColorCrateRed2:
                    layerCount = 3;
                    break;
                case TileId.ColorCrateYellow3:
                    layerCount = 4;
                    break;
                case TileId.ColorCrateRed3:
                    layerCount = 4;
                    break;
                case TileId.ColorCrateBlue3:
                    layerCount = 4;
                    break;
                case TileId.ColorCrateGreen3:
                    layerCount = 4;
                    break;
                case TileId.ColorCratePurple3:
                    layerCount = 4;
                    break;
                case TileId.ColorCrateOrange3:
                    layerCount = 4;
                    break;
                // An unknown id leaves layerCount at whatever it held before.
                default:
                    Debug.Log("ColorCrateItem type is error :" + id);
                    break;

            }

        }

        /// <summary>
        /// 是否会下落
        /// </summary>
        /// <returns></returns>
        public override bool CanFall()
        {
            // Crates stay in their cell; CanShadowDrop below still returns true.
            return false;
        }

        /// <summary>
        /// 是否可点击
        /// </summary>
        /// <returns></returns>
        public override bool Touchable()
        {
            return false;
        }

        public override bool CanShadowDrop()
        {
            return true;
        }

        /// <summary>
        /// Only a neighbor match of the same color damages the crate.
        /// </summary>
        public override bool CanEffectByNeighber(MatchType sourceType)
        {
            return sourceType == matchType;
        }

        public override void PlayExSound()
        {
        }

        public override bool IsMagicEffectable()
        {
            return false;
        }

        /// <summary>
        /// Returns true only when the last layer is hit; otherwise it drops one layer and plays the
        /// transition. Trace for 3 layers: the first hit makes 2 and returns false, the second
        /// makes 1 and returns false, and the third finds 1 and returns true.
        /// </summary>
        public override bool TryExplode()
        {
            // The ExFrame guard allows at most one hit per frame count, so several effects landing
            // in the same frame peel a single layer.
            if (ExFrame == Time.frameCount)
                return false;

            ExFrame = Time.frameCount;

            if (layerCount == 1)
            {
                return true;
            }
            // Decrements before the transition so that both the transition and the entity refresh
            // see the new count.
            layerCount--;
            StartTranformationToNewLayer();
            return false;
        }
        /// <summary>
        /// 消除时候的爆炸动画
        /// </summary>
        protected override void ShowExStartAnimation()
        {
            SoundManager.Instance.PlayAudioAccos(SoundType.Game_ColourCrate_Explode, PlayMode.Unique);
            // The effect is tinted with the crate's color before it plays.
            BoxColorEffectEntity entity = EffectManager.Instance.ShowEffect(GameEffectType.CRATE_COLOR, curCell) as BoxColorEffectEntity;
            entity.SetColorByMatchType(matchType);
            entity.Play();
        }

        /// <summary>
        /// 被消除时候由一种颜色转换成没一种颜色或消失
        /// </summary>
        protected virtual void StartTranformationToNewLayer()
        {
            // Runs after layerCount has dropped, so it only sees 1 to 3. The fragment effect is
            // picked by that new count, one step above the layers left, e.g. 3 plays CRATE_COLOR_4
            // and 1 plays CRATE_COLOR_2.
            SoundManager.Instance.PlayAudioAccos(SoundType.Game_ColourCrate_Remove, PlayMode.Unique);
            if (layerCount >= 1)
            {
                //无论那种情况，都会产生碎块效果
                BoxColorEffectEntity tempEffectEntity = null;
                // Shakes the crate's visual container before the fragment effect appears.
                AniHelper.SimpleShake(ItemEntity.container, 8, 0.033f, 7);

                switch (layerCount)
                {
                    case 3:
                        tempEffectEntity = EffectManager.Instance.ShowEffect(GameEffectType.CRATE_COLOR_4, curCell) as BoxColorEffectEntity;
                        break;
                    case 2:
                        tempEffectEntity = EffectManager.Instance.ShowEffect(GameEffectType.CRATE_COLOR_3, curCell) as BoxColorEffectEntity;
                        break;
                    case 1:
                        tempEffectEntity = EffectManager.Instance.ShowEffect(GameEffectType.CRATE_COLOR_2, curCell) as BoxColorEffectEntity;
                        break;
                }
                tempEffectEntity.SetColorByMatchType(matchType);
                tempEffectEntity.PlayOnce();
            }
            // Redraws the sprite for the new layer count; this runs even when the count is below
            // 1.
            ItemEntity.Refresh();
        }

        /// <summary>
        /// Maps the match color to the BaseColor of the same name, with NONE for anything else; its
        /// signature fits GetColorCallBack.
        /// </summary>
        private BaseColor ChangeColor(MatchType it)
        {
            switch (it)
            {
                case MatchType.Blue:
                    return BaseColor.BLUE;
                case MatchType.Red:
                    return BaseColor.RED;
                case MatchType.Green:
                    return BaseColor.GREEN;
                case MatchType.Yellow:
                    return BaseColor.YELLOW;
                case MatchType.Purple:
                    return BaseColor.PURPLE;
                case MatchType.Orange:
                    return BaseColor.ORANGE;
                default:
                    return BaseColor.NONE;
            }
        }

        /// <summary>
        /// Resolved on first use and cached; a lookup that does not yield a ColorCrateItemEntity
        /// stays null and is retried on the next access.
        /// </summary>
        private ColorCrateItemEntity ItemEntity 
        {
            get
            {
                if (crateItemEntity == null)
                {
                    crateItemEntity = LevelEntityManager.Instance.GetItemEntity(this) as ColorCrateItemEntity;
                }
                return crateItemEntity;
            }
        }

        /// <summary>
        /// Forces the last layer so that the next TryExplode past the frame guard reports
        /// destruction instead of peeling one layer.
        /// </summary>
        public override void ExplodeBySuperMagicItem() {
            layerCount = 1;
            base.ExplodeBySuperMagicItem();
        }
    }
}
