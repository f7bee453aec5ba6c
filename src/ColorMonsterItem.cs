/*
 * Models a colored monster that takes several same-color hits, may carry another item inside it,
 * and registers with MoveItemManager as an IMoveItem. SetData reads hit points, movement and
 * eating settings and the color from the item detail, then adds the monster to MoveItemManager.
 * BeforeDestory removes it again. OnEntityCreated may create an inner item in the same cell and
 * nest its entity under the monster, and ExtractSubItem hands it back to the board. TryExplode
 * counts hits down and keeps the entity's hp label in step.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

namespace IxroLia
{
    public class ColorMonsterItem : Item, IMoveItem
    {
        private MoveType _moveType;
        private EatType _eatType;
        private Direction _direction;
        private MoveLoopType _loopType;
        private TileId _innerTile;
        private MatchType _match;
        private Item _innerItem;
        private ColorMonsterItemEntity monsterItemEntity;
        private bool _canMove;

        /// <summary>
        /// Hits left; the value 1 is kept when the detail is missing.
        /// </summary>
        private int _hp = 1;
        private int _maxStep = 0;

        public ColorMonsterItem() { }

        public override void SetData(ItemData data)
        {
            base.SetData(data);
            ItemDetail detail = data.detail;
            // Each detail slot feeds one setting: 1 hp, 2 move type, 3 eat type, 4 color, 5
            // direction, 7 max steps, 8 loop type, 9 inner tile. Without detail the defaults stay
            // in place, hp 1 and max steps 0.
            if (detail != null)
            {
                _hp = detail.GetValue(1);
                _moveType = (MoveType)detail.GetValue(2);
                _eatType = (EatType)detail.GetValue(3);
                _maxStep = detail.GetValue(7);
                _direction = (Direction)detail.GetValue(5);
                _loopType = (MoveLoopType)detail.GetValue(8);
                _innerTile = (TileId)detail.GetValue(9);
                _match = (MatchType)detail.GetValue(4);
            }
            // Registered on every SetData call; BeforeDestory unregisters it.
            MoveItemManager.Instance.Add(this);

            _canMove = true;
        }

        public override void OnEntityCreated()
        {
            // An item is created up front only for a non-empty inner tile combined with
            // EatType.Instantly; the new item's shadow is hidden while it sits inside the monster.
            if (!EnumTools.IsEmpty(_innerTile) && _eatType == EatType.Instantly)
            {
                ItemData itemData = ItemDataFactory.GetItemData(EnumTools.ToItemType(_innerTile), _innerTile);
                ItemDataFactory.FixByGroupInfo(itemData);
                Item item = LevelManager.Instance.CreateItem(itemData, curCell);
                SetInnerItem(item);
                LevelEntityManager.Instance.HidenShadow(item);
            }
        }

        //里层
        public override bool InBubble()
        {
            return false;
        }
        /// <summary>
        /// The reference is kept even when the inner item has no entity. When it has one, the
        /// entity is moved to the monster's layer (its state is stored first if the layers differ),
        /// parented under InnerContainer with zero local position and rotation, and marked inner.
        /// </summary>
        public override void SetInnerItem(Item _inner)
        {
            _innerItem = _inner;
            if (_inner.hasEntity())
            {
                ItemEntity itemEntity = LevelEntityManager.Instance.GetItemEntity(_inner) as ItemEntity;
                if (!itemEntity.IsSameLayer(ItemEntity))
                {
                    itemEntity.StoreState();
                    itemEntity.SetToSameLayer(ItemEntity);
                }
                itemEntity.transform.SetParent(ItemEntity.InnerContainer, false);
                itemEntity.ShowContainer();
                itemEntity.transform.localPosition = Vector3.zero;
                itemEntity.transform.localEulerAngles = Vector3.zero;
                itemEntity.IsInner = true;
                _innerItem.OnInnered();
            }
        }

        public override ItemType GetInnerType()
        {
            return EnumTools.ToItemType(_innerTile);
        }

        /// <summary>
        /// Returns the inner item, or null, and always clears the field. If the entity exists, its
        /// animations are stopped and it is moved back beside the monster under the same parent and
        /// sibling index. It is then placed at the cell position, and the match manager is told to
        /// update.
        /// </summary>
        public override Item ExtractSubItem()
        {
            if (_innerItem != null)
            {
                AnimationManager.Instance.KillAnimById(_innerItem.id, 100);
                ItemEntity itemEntity = LevelEntityManager.Instance.GetItemEntity(_innerItem) as ItemEntity;
                if (itemEntity != null)
                {
                    itemEntity.transform.parent = this.ItemEntity.transform.parent;
                    itemEntity.transform.SetSiblingIndex(this.ItemEntity.transform.GetSiblingIndex());
                    itemEntity.ResetState();
                    itemEntity.IsInner = false;
                    GameTools.Init(itemEntity.transform);
                    itemEntity.transform.localPosition = LevelEntityManager.Instance.GetCellPos(curCell);
                    LevelMatchManager.Instance.NotifyUpdate();
                }
            }
            Item tmp = _innerItem;
            _innerItem = null;
            return tmp;
        }

        public override Item InnerItem
        {
            get
            {
                return _innerItem;
            }
        }

        public override ItemType GetItemType()
        {
            return ItemType.ColorMonster;
        }

        public override bool CanCastShadow()
        {
            return true;
        }


        public override bool CanEffectByNeighber(MatchType sourceType)
        {
            return sourceType == _match;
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

        /// <summary>
        /// Only randomly moving monsters that do not eat instantly fall.
        /// </summary>
        public override bool CanFall()
        {
            return _moveType == MoveType.Random && _eatType != EatType.Instantly;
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

        /// <summary>
        /// Returns true on the hit that finds hp 1, and that hit also makes Available false. Every
        /// hit past the frame guard lowers hp, updates the label and plays the jelly effect and the
        /// sound. With hp 2, the first hit leaves 1 and returns false; a hit in a later frame
        /// returns true and the label hides at 0.
        /// </summary>
        public override bool TryExplode()
        {
            // Allows one hit per frame count, so simultaneous effects cost a single point.
            if (ExFrame == Time.frameCount)
                return false;

            ExFrame = Time.frameCount;
            bool destory = false;

            if (_hp == 1)
            {
                destory = true;
                _canMove = false;
            }

            _hp--;
            ItemEntity.SetHp(_hp);
            EffectEntity entity = EffectManager.Instance.ShowEffect(GameEffectType.JELLY_EX, curCell);
            entity.PlayOnce();

            SoundManager.Instance.PlayAudioAccos(SoundType.Game_ColorMonster_Remove, PlayMode.Unique);

            return destory;
        }

        protected override void ShowExStartAnimation()
        {
        }

        public override MatchType GetColorMatchType()
        {
            return _match;
        }

        public override void OnEntityBind()
        {
            ItemEntity.SetHp(_hp);
        }

        public void ShowAni()
        {
            ItemEntity.ShowOrHide(true);
        }

        public void HideAni()
        {
            ItemEntity.ShowOrHide(false);
        }

        private ColorMonsterItemEntity ItemEntity
        {
            get
            {
                if (monsterItemEntity == null)
                {
                    monsterItemEntity = LevelEntityManager.Instance.GetItemEntity(this) as ColorMonsterItemEntity;
                }
                return monsterItemEntity;
            }
        }

        /// <summary>
        /// Sets hp to 1 so that the next TryExplode past the frame guard destroys the monster.
        /// </summary>
        public override void ExplodeBySuperMagicItem()
        {
            _hp = 1;
            base.ExplodeBySuperMagicItem();
        }

        /// <summary>
        /// Moves the entity in an arc: first to the midpoint in x at 40 above the higher of the two
        /// y values, then to the target. The first leg starts at 0.17 s and ends at 0.337 s, which
        /// is where the second leg starts.
        /// </summary>
        public void ShowTween(Vector3 origalVec, Vector3 targetVec)
        {
            ItemEntity.ShowOrHide(true);
            Sequence _ShowSequence = DOTween.Sequence();
            float moveX = (origalVec.x + targetVec.x) * 0.5f;
            float moveY = (origalVec.y > targetVec.y) ? origalVec.y + 40 : targetVec.y + 40;
            // Uses the cached field directly; the ItemEntity access at the top of the method fills
            // it.
            _ShowSequence.Insert(0.37f - 0.20f, monsterItemEntity.transform.DOLocalMove(new Vector3(moveX, moveY, 0), 0.167f));
            _ShowSequence.Insert(0.504f - 0.167f, monsterItemEntity.transform.DOLocalMove(targetVec, 0.167f));
        }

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

        public bool Available
        {
            get { return _canMove; }
        }
    }
}
