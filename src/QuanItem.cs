/*
 * An item that starts with no colour (EffectiveType None). It takes a colour the first time a
 * neighbour match or an explosion reaches it, plays a colour-change effect and swaps its sprite.
 * ExFrame stores the frame of the last change, so a TryExplode in that same frame is refused. Once
 * coloured it matches only that colour and explodes on the next explosion. Magic effects skip it,
 * and a super magic item forces it to blue before exploding.
 */
using UnityEngine;

namespace IxroLia {
    public class QuanItem : Item {
        public MatchType EffectiveType;

        private QuanItemEntity quanItemEntity;

        public override void SetData(ItemData data) {
            base.SetData(data);
            EffectiveType = MatchType.None;
        }

        public override bool IsMagicEffectable() {
            return false;
        }

        public override MatchType GetColorMatchType() {
            return this.EffectiveType;
        }

        /// <summary>
        /// The first neighbour colours the item and returns true. Later calls only compare colours;
        /// for example, once coloured Red, a Blue source returns false.
        /// </summary>
        public override bool CanEffectByNeighber(MatchType sourceType) {
            if (EffectiveType == MatchType.None) {
                ExFrame = Time.frameCount;
                this.EffectiveType = sourceType;
                this.PlayTransformationAnimation();
                return this.EffectiveType == sourceType;
            }
            return this.EffectiveType == sourceType;
        }

        private void PlayTransformationAnimation() {
            SoundManager.Instance.PlayAudioAccos(SoundType.Game_EasterEgg_FirstExplode);
            var colorCall = EffectManager.Instance.ShowEffect(GameEffectType.QUANCOLORCHANGE, curCell) as ColorEffectEntity;
            colorCall.SetCall(this.ChangeColor);
            colorCall.SetColorByItem(this);
            colorCall.Play();
            ItemEntity.PlayChangeAni(this.EffectiveType);
        }

        /// <summary>
        /// Callback for the colour effect that maps a match colour to a base colour; any other type
        /// gives NONE.
        /// </summary>
        private BaseColor ChangeColor(MatchType it) {
            switch (it) {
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
        /// The first explosion in a frame while uncoloured picks a random colour and returns false;
        /// a later frame's explosion returns true. A call in the same frame as a colour change
        /// returns false and changes nothing.
        /// </summary>
        public override bool TryExplode() {
            if (ExFrame == Time.frameCount) {
                return false;
            }
            ExFrame = Time.frameCount;

            if (this.EffectiveType != MatchType.None) return true;

            if (this.EffectiveType == MatchType.None) {
                // The colour comes from a random tile id of the first cell group.
                this.EffectiveType = EnumTools.ToMatchType(LevelDataManager.Instance.cellGroups[0].GetRandomTileId().ToItemType());
            }
            this.PlayTransformationAnimation();
            return false;
        }

        public override bool CanCollect() {
            return true;
        }

        public override bool PlayNoGoalAni() {
            return true;
        }

        public override AnimType GetShouJiType() {
            return AnimType.CollectRat;
        }

        public override bool CanCastShadow() {
            return true;
        }

        public override void PlayExSound() {
            SoundManager.Instance.PlayAudioAccos(SoundType.Game_EasterEgg_EndExplode);
        }

        public override ItemType GetItemType() {
            return ItemType.SwimQuan;
        }

        /// <summary>
        /// The entity is looked up once and cached.
        /// </summary>
        private QuanItemEntity ItemEntity {
            get {
                if (quanItemEntity == null) {
                    quanItemEntity = LevelEntityManager.Instance.GetItemEntity(this) as QuanItemEntity;
                }
                return quanItemEntity;
            }
        }

        /// <summary>
        /// The colour is set before the base explosion runs, so the item explodes as blue.
        /// </summary>
        public override void ExplodeBySuperMagicItem() {
            this.EffectiveType = MatchType.Blue;
            base.ExplodeBySuperMagicItem();
        }
    }
}
