/*
 * An item that needs two hits to clear. The first explosion opens it, and a later one clears it
 * only if it comes in the same move or the next one. An ExplosionOccured call with a different
 * move count closes it again. It registers with LevelManager as explode-aware and compares each
 * reported move count with the moveLeft value it stored when last triggered. A super magic hit
 * clears it at once, and state changes drive the FishItemEntity animations.
 */
namespace IxroLia
{
    public class FishItem : Item,IExplodeAware
    {
        private FishItemEntity fishItemEntity;
        private int _state = 0;
        private bool _isDestroyed = false;
        private bool _isBreakByBlaser = false;
        /// <summary>
        /// Holds moveLeft at this item's latest trigger, and -1 before any trigger.
        /// </summary>
        private int _latestTriggeredCount = -1;

        public override void SetData(ItemData data)
        {
            base.SetData(data);
            LevelManager.Instance.AddExplodeAwareItem(this);
            _isBreakByBlaser = false;
            _state = 0;
        }

        public override ItemType GetItemType()
        {
            return ItemType.Oyster;
        }

        public override bool CanCastShadow()
        {
            return true;
        }

        public override bool CanEffectByNeighber(MatchType sourceType)
        {
            //一个回合只触发一次，必须的，避免水母为先爆炸依次影响了多个鱿鱼
            if (ExFrame != UnityEngine.Time.frameCount)
            {
                // Storing the frame makes every later neighbour request in the same frame return
                // false.
                ExFrame = UnityEngine.Time.frameCount;
                return true;
            }
            return false;
        }

        public override bool IsMagicEffectable()
        {
            return false;
        }

        public override bool CanEXByMagic()
        {
            //消耗步数了 假定这个逻辑发生在炸的瞬间 清空时再执行
            _latestTriggeredCount = LevelManager.Instance.moveLeft;
            // moveLeft is recorded here as well, so a magic hit counts as a trigger in the
            // comparison done by ExplosionOccured.
            return base.CanEXByMagic();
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

        public override bool TryExplode()
        {
            int previousTriggeredCount = _latestTriggeredCount;
            _latestTriggeredCount = LevelManager.Instance.moveLeft;
            if (!_isBreakByBlaser)
            {
                //第一次爆炸
                if (_state == 0)
                {
                    MoveToState(1);
                    return false;
                }
                else
                {
                    // Example: a trigger at moveLeft 12 and another at 11 gives 1, so the item
                    // clears. A trigger at 12 and another at 9 gives 3, so it stays open and
                    // returns false.
                    _isDestroyed = previousTriggeredCount - _latestTriggeredCount <= 1;
                }
            }
            else
            {
                _isDestroyed = true;
            }
            //第二次爆炸
            
            if (_isDestroyed)
            {
                SoundManager.Instance.PlayAudioAccos(SoundType.Game_Octopus_Collect);
                LevelManager.Instance.RemoveExplodeAwareItem(this);
            }
            return _isDestroyed;
        }

        protected override void ShowExStartAnimation()
        {
            var effectEntity = EffectManager.Instance.ShowEffect(GameEffectType.FISH,curCell);
            effectEntity.PlayOnce();
        }

        protected override void BeforeDestory()
        {
            base.BeforeDestory();
            LevelManager.Instance.RemoveExplodeAwareItem(this);
        }

        public void ExplosionOccured(int moveCount)
        {
            // An explosion in any move other than the latest trigger closes the item, so its next
            // hit counts as a first hit again.
            if (moveCount != _latestTriggeredCount)
            {
                MoveToState(0);
            }
        }
        
        private void MoveToState(int i)
        {
            // Once the item is destroyed, or already in the requested state, the entity is not
            // refreshed, so no animation or sound replays.
            if (this._isDestroyed || _state == i)
            {
                return;
            }
            _state = i;
            ItemEntity.Refresh(i);
        }
        
        private FishItemEntity ItemEntity
        {
            get
            {
                if (fishItemEntity == null)
                {
                    fishItemEntity = LevelEntityManager.Instance.GetItemEntity(this) as FishItemEntity;
                }
                return fishItemEntity;
            }
        }

        public override void ExplodeBySuperMagicItem()
        {
            // The flag is set before the base call, so any TryExplode that follows clears the item
            // without the two-hit check.
            _isBreakByBlaser = true;
            base.ExplodeBySuperMagicItem();
        }
    }
}
