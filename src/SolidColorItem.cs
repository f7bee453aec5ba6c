/*
 * Game logic for an ordinary colored tile. It tracks which item-type hint its view shows, pushes
 * hint changes to the entity, and sends collection either to a blaster animation toward an active
 * collector or to the normal goal animation. The matching SolidColorItemEntity is fetched lazily
 * from LevelEntityManager and cached. On destruction the item is counted in
 * LevelManager.levelTaskItems and, if a red gift is set, RedGiftManager.ShowADByNormal is called.
 */
using UnityEngine;

namespace IxroLia
{
    /// <summary>
    /// 六个颜色的普通物品
    /// </summary>
    public class SolidColorItem : Item
	{
        private bool hasGift = false;
        
        private SolidColorItemEntity itemEntity;

        /// <summary>
        /// Holds the last hint type sent to the entity; Init sets it to the data's type, so a first
        /// SetHint with that same type does nothing.
        /// </summary>
        public ItemType lastHint = ItemType.None;

		public SolidColorItem(){
		}

        protected override void Init(ItemData data){
            base.Init(data);

            lastHint = data.type;
        }

        public void SetHint(ItemType hint) {
            // Unchanged hints are skipped so the entity image is not reapplied; subclasses can
            // override ShouldSetHint to change that rule.
            if (ShouldSetHint(hint)) {
                LevelEntityManager.Instance.ApplayItemHint(this, hint);
                lastHint = hint;
            }
        }

        protected virtual bool ShouldSetHint(ItemType hint) {
            return lastHint != hint;
        }

        public virtual void ResetHint() {
            SetHint(this.GetItemType());
        }

	    /// <summary>
	    /// Restores the plain look and stops the water idle animation that binding starts in
	    /// FallMode.Up.
	    /// </summary>
	    public override void OnInnered() {
            ResetHint();

            SolidColorItemEntity solidItemEntity = LevelEntityManager.Instance.GetItemEntity(this) as SolidColorItemEntity;
            solidItemEntity.TryEndWaterEffect();

        }

        public override bool IsBaseColorItem() {
            return true;
        }

        #region boosters
        public void MoveToSpecialItem(Cell targetCell) {
            LayerTools.ChangeLayer(this, GameLayer.ITEMUP);
            LevelEntityManager.Instance.OnItemMoveToSpecial(this);
            AnimationManager.Instance.AppendMoveAnimation(this, targetCell);
        }
        #endregion

        public override AnimType GetShouJiType() {
            return AnimType.CollectNormal;
        }

        protected override void ShowExStartAnimation () {
            EffectEntity effect = EffectManager.Instance.ShowEffect(GameEffectType.SOLID_EX, this.curCell);
            effect.SetColorByItem(this);
            effect.Play();
        }

        public override void TryCollectToItem (bool destory = true, bool forSpecial = false) {
            // Unless the collect is for a special item, the item's running animation is killed
            // first.
            if (forSpecial == false) {
                AnimationManager.Instance.KillAnimById(id, 100);
            }
            Item item = CollectorItemsController.Instance.GetActiveItem(GetMatchType());
            
            CollectItem collectItem = ShowCollectItem();
            // If a collector is active for this match type, the item goes to it via the blaster
            // animation; otherwise it flies to the goal. DoCollect runs in both cases.
            if (item != null) {
                AnimationManager.Instance.AppendBlasterCollectAnimation(collectItem, item, forSpecial);
            } else {
                AnimationManager.Instance.AppendCollectAnimation(collectItem, GetShouJiType(),
                                                              GetGoalItemType());    
            }
            DoCollect(destory);
        }

		public override bool CanCollect (){
			return true;
		}

        public override bool CanShadowDrop() {
            return true;
        }

        public override bool CanExByCube() {
            return true;
        }

        public override bool CanBeReplacedByPreLevelBooster() {
            return true;
        }

        public override bool CanJellyEffect () {
            return true;
        }

        /// <summary>
        /// The entity is looked up on first use and then reused.
        /// </summary>
        private SolidColorItemEntity ItemEntity {
            get {
                if (itemEntity == null) {
                    itemEntity = LevelEntityManager.Instance.GetItemEntity(this) as SolidColorItemEntity;
                }
                return itemEntity;
            }
        }

        public void SetRedGift(bool set) {
            hasGift = set;
            this.ItemEntity.SetRed(hasGift);
        }

        protected override void BeforeDestory() {
            // Counts destroyed items per type, with the ItemType value used as the array index.
            LevelManager.Instance.levelTaskItems[(int) GetItemType()]++;

            if (hasGift) {
                RedGiftManager.Instance.ShowADByNormal();
            }
            
            base.BeforeDestory();
        }
	}
}
