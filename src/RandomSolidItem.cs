/*
 * A solid-colour item whose colour is a random solid tile id, registered with
 * RandomSolidItemManger while it exists. RandomColor redraws until the tile differs from the
 * current one. When asked to update the entity, it plays a sound, animates the change and flags
 * the next hint check. On destruction it adds one to the level task count for its current colour
 * and unregisters.
 */
using UnityEngine;

namespace IxroLia {
    public class RandomSolidItem : SolidColorItem {
        private TileId _tileId;

        // 如果过是显示触发的变色
        private bool _checkHint;

        private RandomSolidItemEntity itemEntity;

        protected override void Init(ItemData data) {
            base.Init(data);
            RandomSolidItemManger.Instance.AddItem(this);
            // The initial colour is set without the sound, the entity update or the hint flag.
            RandomColor(false);
        }

        /// <summary>
        /// Casts the tile id straight to MatchType, so the two enums must share values.
        /// </summary>
        public override MatchType GetMatchType() {
            return (MatchType)_tileId;
        }

        public override MatchType GetColorMatchType() {
            return (MatchType)_tileId;
        }

        public void RandomColor(bool modifyEntity = true) {
            var random = LevelDataManager.Instance.GetRandomSolidTile();
            // Loops until the draw differs from the current tile, so the level must offer more
            // than one solid tile.
            while (random == _tileId) {
                random = LevelDataManager.Instance.GetRandomSolidTile();
            }
            _tileId = random;
            if (modifyEntity) {
                SoundManager.Instance.Play(SoundType.Game_DiscolourPiece_Explode);
                ApplyColor();
                _checkHint = true;
            }
        }

        private void ApplyColor() {
            if (itemEntity == null) {
                itemEntity = LevelEntityManager.Instance.GetItemEntity(this) as RandomSolidItemEntity;
            }
            itemEntity.ApplyColor();
        }

        public TileId RandomTileId {
            get {
                return _tileId;
            }
        }

        public override ItemType GetGoalItemType() {
            return this._tileId.ToItemType();
        }

        /// <summary>
        /// Forces one hint refresh after a colour change even when the hint type is unchanged. The
        /// flag is consumed by the first check.
        /// </summary>
        protected override bool ShouldSetHint(ItemType hint) {
            var result = _checkHint;
            if (result) {
                _checkHint = false;
            }
            return lastHint != hint || result;
        }

        protected override void BeforeDestory() {
            base.BeforeDestory();
            // The task count is indexed by the item type of the colour held at destruction.
            LevelManager.Instance.levelTaskItems[(int)RandomTileId.ToItemType()] += 1;
            RandomSolidItemManger.Instance.RemoveItem(this);
        }
    }
}
