/*
 * Game-side model of a monster piece that takes several hits, can carry another item inside it,
 * and registers with MoveItemManager as a mover. SetData reads hit points and movement settings
 * from the item detail, and OnEntityCreated may then build the configured inner item and nest its
 * entity in the monster's InnerContainer. TryExplode removes one hit point per frame and reports
 * when the last one is gone, which also clears Available. ExtractSubItem moves the nested entity
 * back onto the board. The MonsterItemEntity view is looked up lazily and mirrors hp through
 * SetHp.
 */
using UnityEngine;
using System;
using DG.Tweening;

/// <summary>
/// 怪物：饥饿老鼠
/// </summary>
namespace IxroLia
{
    public class MonsterItem : Item, IMoveItem
    {
        /// <summary>
        /// Remaining hits; TryExplode returns true on the hit that finds this at 1.
        /// </summary>
        private int _hp = 1;
        private MoveType _moveType;
        private EatType _eatType;
        private Direction _direction;
        private int _maxStep = 0;
        private MoveLoopType _loopType;
        /// <summary>
        /// Configured tile type for the inner item; it stays set after ExtractSubItem, so
        /// GetInnerType keeps reporting that type.
        /// </summary>
        private TileId _innerTile;

        private Item _innerItem;

        private MonsterItemEntity monsterItemEntity;

        private bool _canMove;

        public override void SetData(ItemData data)
        {
            base.SetData(data);
            ItemDetail detail = data.detail;
            if (detail != null)
            {
                _hp = detail.GetValue((int)DetailType.LayerCount);
                _moveType = (MoveType)detail.GetValue((int)DetailType.MoveType);
                _eatType = (EatType)detail.GetValue((int)DetailType.EatType);
                _maxStep = detail.GetValue((int)DetailType.MaxStep);
                _direction = (Direction)detail.GetValue((int)DetailType.Direction);
                _loopType = (MoveLoopType)detail.GetValue((int)DetailType.LoopType);
                _innerTile = (TileId)detail.GetValue((int)DetailType.InnerItem);
            }
            MoveItemManager.Instance.Add(this);
            _canMove = true;
        }

        public override void OnEntityCreated()
        {
            // An inner item is built only for monsters whose eat type is None. It is created on
            // the monster's own cell, and its shadow is hidden because it sits inside the monster.
            if (!EnumTools.IsEmpty(_innerTile) && _eatType == EatType.None)
            {
                ItemData data = ItemDataFactory.GetItemData(EnumTools.ToItemType(_innerTile), _innerTile); 
                ItemDataFactory.FixByGroupInfo(data);
                Item it = LevelManager.Instance.CreateItem(data, curCell, false);
                
                SetInnerItem(it);
                LevelEntityManager.Instance.HidenShadow(it);
            }
        }

        public override bool InBubble()
        {
            return false;
        }

        public override void SetInnerItem(Item _inner)
        {
            // The field is set even when the item has no entity yet, and in that case no
            // reparenting happens.
            _innerItem = _inner;
            if (_inner.hasEntity()) {
                ItemEntity ie = LevelEntityManager.Instance.GetItemEntity(_inner);
                // When the layers differ, the inner entity's state is stored before its layer
                // changes; ExtractSubItem later calls ResetState on it.
                if (!ie.IsSameLayer(ItemEntity)) {
                    ie.StoreState(false);
                    ie.SetToSameLayer(ItemEntity);
                }
                // Parenting with worldPositionStays false, then zeroing position and rotation,
                // centres the entity inside the monster.
                ie.transform.SetParent(ItemEntity.InnerContainer, false);
                ie.ShowContainer();
                ie.transform.localPosition = Vector3.zero;
                ie.transform.localEulerAngles = Vector3.zero;
                ie.IsInner = true;

                _innerItem.OnInnered();
            }
        }

        public override ItemType GetInnerType()
        {
            return EnumTools.ToItemType(_innerTile);
        }

        public override Item ExtractSubItem()
        {
            if (_innerItem != null) {
                AnimationManager.Instance.KillAnimById(_innerItem.id, 100);
                ItemEntity ie = LevelEntityManager.Instance.GetItemEntity(_innerItem);
                if (ie != null) {
                    // The entity takes the monster's place in the hierarchy at the monster's
                    // sibling index and is placed back on the monster's cell.
                    ie.transform.SetParent(ItemEntity.transform.parent);
                    ie.transform.SetSiblingIndex(ItemEntity.transform.GetSiblingIndex());
                    ie.ResetState();
                    ie.IsInner = false;
                    GameTools.Init(ie.transform);

                    ie.transform.localPosition = LevelEntityManager.Instance.GetCellPos(curCell);
                
                    LevelMatchManager.Instance.NotifyUpdate();
                }
                
            }
            // The field is cleared, so a second call returns null.
            Item ret = _innerItem;
            _innerItem = null;
            return ret;
        }

        public override Item InnerItem {
            get { return _innerItem; }
        }

        public override ItemType GetItemType()
        {
            return ItemType.Monster;
        }

        public override bool CanCastShadow()
        {
            return true;
        }

        public override bool CanEffectByNeighber(MatchType sourceType)
        {
            return true;
        }

        public override bool IsMagicEffectable()
        {
            return false;
        }

        public override bool CanCollect()
        {
            return true;
        }

        public override bool CanJellyEffect()
        {
            return false;
        }

        public override bool CanFall()
        {
            // Only random movers that eat something can fall; every other combination returns
            // false.
            if (_moveType == MoveType.Random && _eatType != EatType.None)
            {
                return true;
            }
            return false;
        }

        protected override void BeforeDestory()
        {
            base.BeforeDestory();
            MoveItemManager.Instance.Remove(this);
        }

        public override AnimType GetShouJiType()
        {
            return AnimType.CollectRat;
        }


        public override bool TryExplode()
        {
            // ExFrame limits damage to one hit per frame, however many effects reach the monster
            // in that frame.
            if (ExFrame == Time.frameCount) {
                return false;
            }
            ExFrame = Time.frameCount;

            bool ret = false;
            // Example: starting at 3, the first two hits leave 2 and 1 and return false. The third
            // hit finds 1, returns true, stops movement and sets hp to 0, which hides the hp text.
            if (_hp == 1) {
                ret = true;
                _canMove = false;
            }
            _hp--;
            ItemEntity.SetHp(_hp);

            EffectEntity ee = EffectManager.Instance.ShowEffect(GameEffectType.JELLY_EX, curCell);
            ee.PlayOnce();

            SoundManager.Instance.PlayAudioAccos(SoundType.Game_Monster_Remove);

            return ret;
        }

        protected override void ShowExStartAnimation()
        {

        }

        public override void OnEntityBind()
        {
            ItemEntity.SetHp(_hp);
        }

        MonsterItemEntity ItemEntity
        {
            // Looked up once and cached; the as cast leaves null if the bound entity is not a
            // MonsterItemEntity.
            get
            {
                if (monsterItemEntity == null)
                {
                    monsterItemEntity = LevelEntityManager.Instance.GetItemEntity(this) as MonsterItemEntity;
                }
                return monsterItemEntity;
            }
        }

        public override void ExplodeBySuperMagicItem()
        {
            // Forcing hp to 1 means that a TryExplode reached after this finishes the monster in
            // one hit.
            _hp = 1;
            base.ExplodeBySuperMagicItem();
        }

        #region 老鼠运动

        public MoveType MoveType
        {
            get { return _moveType; }
        }

        public EatType EatType
        {
            get { return _eatType; }
        }

        public Direction Direction
        {
            get { return _direction; }
        }

        public int MaxStep
        {
            get { return _maxStep; }
        }

        public MoveLoopType LoopType
        {
            get { return _loopType; }
        }

        #endregion

        public bool Available
        {
            get
            {
                return _canMove;
            }
        }

        #region 老鼠新逻辑

        public void ShowTween(Vector3 origalVec, Vector3 targetVec)
        {

            // Reading ItemEntity here also fills monsterItemEntity, which the tweens below use
            // directly.
            ItemEntity.ShowOrHide(true);
            DG.Tweening.Sequence seq = DG.Tweening.DOTween.Sequence();
            // The hop arcs through a peak 40 above the higher end: from (0,0) to (100,-80) the
            // peak is (50,40). The first move starts at 0.1 and the second at 0.2, each lasting
            // 0.1, so the hop ends at 0.3.
            float x = (origalVec.x + targetVec.x) * 0.5f;
            float y = origalVec.y > targetVec.y ? origalVec.y + 40f : targetVec.y + 40f;
            seq.Insert(0.1f, monsterItemEntity.transform.DOLocalMove(new Vector3(x, y, 0), 0.1f));
            seq.Insert(0.2f, monsterItemEntity.transform.DOLocalMove(targetVec, 0.1f));
        }


        #endregion
    }
}
