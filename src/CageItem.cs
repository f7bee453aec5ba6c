/*
 * Item that wraps another item in a cage. SetInnerItem stores the inner item and, when it has an
 * entity, moves that entity onto the cage's layer and into the cage entity's InnerContainer at
 * zero local position and rotation. While caged, the cage can neither fall nor be touched.
 * ExtractSubItem plays the cage effect, puts the inner entity back beside the cage and returns the
 * inner item. A super magic explosion extracts the inner item and explodes it too, in the cage's
 * cell.
 */
namespace IxroLia
{
	public class CageItem : Item
	{
		private Item _innerItem;
		
		override public void SetInnerItem (Item _inner)
		{
			_innerItem = _inner;
			
			if (_inner.hasEntity ()) {
				ItemEntity _innerEntity = LevelEntityManager.Instance.GetItemEntity (_inner);
				// StoreState runs only when the layers differ; ExtractSubItem later calls
				// ResetState on the same entity.
				if( _innerEntity.IsSameLayer(itemEntity) == false )
				{
					_innerEntity.StoreState(false);
					_innerEntity.SetToSameLayer(itemEntity);
				}
				
				// 将外部道具的Entity放在容器里面
				_innerEntity.transform.SetParent(itemEntity.InnerContainer, false);
				// 把整个容器显示
				_innerEntity.ShowContainer();
				_innerEntity.transform.localPosition = UnityEngine.Vector3.zero;
				_innerEntity.transform.localEulerAngles = UnityEngine.Vector3.zero;
				_innerEntity.IsInner = true;
				_innerItem.OnInnered();
				
			}
		}

		override public Item InnerItem {
			get {
				return _innerItem;
			}
		}
		
		// 被包裹的物品无法下落
		public override bool CanFall()
		{
			return false;
		}

		public override bool Touchable ()
		{
			return false;
		}

		public override Item ExtractSubItem ()
		{
			if (_innerItem != null) {
				EffectEntity entity = EffectManager.Instance.ShowEffect (GameEffectType.CAGE, curCell);
				entity.PlayOnce ();

 				AnimationManager.Instance.KillAnimById(id, 100);

				ItemEntity innerEntity	= LevelEntityManager.Instance.GetItemEntity(_innerItem);
				if( innerEntity != null )
				{
					innerEntity.transform.parent	= itemEntity.transform.parent;
					// Taking the cage's sibling index puts the freed entity at the cage's position
					// among its siblings.
					innerEntity.transform.SetSiblingIndex( itemEntity.transform.GetSiblingIndex () );
					innerEntity.ResetState();
					
					innerEntity.IsInner = false;
					LevelMatchManager.Instance.NotifyUpdate();
					
					SolidColorItemEntity solidColorEntity = innerEntity as SolidColorItemEntity;
					if( solidColorEntity != null )
						solidColorEntity.TryShowWaterEffect();
				}
			}
			// Returns null when nothing is caged; the effect and the entity move happen only with
			// an inner item.
			return _innerItem;
		}
		// 被包裹的有道具，道具接受重力的影响，但暂时不产生消除后落子，所以阴影这时应该掉落
		override public bool CanShadowDrop()
		{
			return true;
		}
		
		override public void PlayExSound ()
		{
			SoundManager.Instance.PlayAudioAccos(SoundType.Game_IceBlock_Explode, PlayMode.Simultaneous);
		}

        public override bool CanEffectByNeighber(MatchType sourceType)
        {
            return true;
        }

        public override ItemType GetItemType()
        {
            return ItemType.Cage;
        }

        public override bool InBubble()
        {
            return false;
        }

        private CageItemEntity cageItemEntity;
        private CageItemEntity itemEntity
        {
            get
            {
                // Looked up once and cached, so each later access reuses the cast CageItemEntity.
                if(cageItemEntity==null)
                {
                    cageItemEntity = LevelEntityManager.Instance.GetItemEntity(this) as CageItemEntity;
                }
                return cageItemEntity;
            }
        }

        public override void ExplodeBySuperMagicItem()
        {
            base.ExplodeBySuperMagicItem();
            var innerItem = ExtractSubItem();
            // The inner item takes the cage's cell and skips raising score before exploding, so
            // its explosion happens where the cage was.
            innerItem.curCell = curCell;
            innerItem.PreventRaiseScore();
            innerItem.ExplodeBySuperMagicItem();
        }
    }
}
