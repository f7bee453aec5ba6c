/*
 * A 2x2 board item whose own cell holds this object and whose other three cells hold SodaSubItem
 * placeholders that pass hits and queries back here. It carries a list of bottle colours taken
 * from the first cell group's tiles, with orange left out. A hit picks one colour (the neighbour's
 * match colour, or a random one for special items and tools) and RemoveItem then removes that
 * bottle, launching a collect animation, an effect, a sound and a score increase. When no bottles
 * remain the item destroys itself, and SodaItemEntity draws the bottles and the shake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace IxroLia
{
    public class SodaItem : Item
    {
        public SodaSubItem BottomRight;
        public SodaSubItem TopLeft;
        public SodaSubItem TopRight;
        /// <summary>
        /// Colours still inside; rebuilt by SetCell and shrunk by RemoveItem, and read live by
        /// SodaItemEntity through GetMatchTypes.
        /// </summary>
        private List<MatchType> containBottle;
        private SodaItemEntity sodaItemEntity;
        private List<SpecialItem> explodespecialItems;
        /// <summary>
        /// The colour picked for the next removal; MatchType.None means nothing is pending, and
        /// RemoveItem resets it.
        /// </summary>
        private MatchType _removedType;
        /// <summary>
        /// True during the 0.2 s window after a hit, while further BeExBy sets are ignored.
        /// </summary>
        private bool _waitItem;

        /// <summary>
        /// Sub-items have type FakeSoda, no tile, and a back reference to this item so they can
        /// forward calls.
        /// </summary>
        private SodaSubItem CreateSubItem()
        {
            ItemData itemData = ItemDataFactory.GetItemData();
            itemData.type = ItemType.FakeSoda;
            itemData.tileId = TileId.None;
            SodaSubItem item = (SodaSubItem)ItemFactory.CreateItem(itemData);
            item.MasterSodaItem = this;
            return item;
        }

        protected override void Init(ItemData data)
        {
            base.Init(data);
            TopLeft = CreateSubItem();
            TopRight = CreateSubItem();
            BottomRight = CreateSubItem();
            // Only the bottom-right sub-item is flagged, which makes it the only one whose
            // hasEntity returns true.
            BottomRight.IsBottomRight = true;
            explodespecialItems = new List<SpecialItem>();
            containBottle = new List<MatchType>();

        }

        public override EXReason BeExBy 
        {
            set
            {
                // Sub-items forward BeExBy here, so a single blast that covers several of the four
                // cells is counted once within the window.
                if (_waitItem)
                {
                    return;
                }
                switch(value)
                {
                    // These tools carry no colour, so a random remaining bottle is chosen.
                    case EXReason.BoxingGlove:
                    case EXReason.Hammer:
                    case EXReason.Anvil:
                        SetRandomBottle();
                        break;
                }
                base.BeExBy = value;
                TaskManager.Instance.CreateTask(WaitItemExplodeFinish());
            }
        }

        /// <summary>
        /// Sets the ignore flag, waits 0.2 s, then clears the flag and resets the base hit reason
        /// to None.
        /// </summary>
        private IEnumerator WaitItemExplodeFinish()
        {
            _waitItem = true;
            yield return TaskManager.Instance.GetWaitForSecond(0.2f);
            _waitItem = false;
            base.BeExBy = EXReason.None;
        }

        public override void SetCell(Cell cell)
        {
            // State is rebuilt only when the anchor cell changes; calling again with the same cell
            // keeps the current bottles.
            if (curCell != cell)
            {
                curCell = cell;
                Cell[][] tmpCells = LevelManager.Instance.RealCells;
                // The neighbours used are (X, Y+1), (X+1, Y+1) and (X+1, Y), so the anchor must
                // not be on the last column or row of RealCells or the index is out of range.
                TopLeft.BindCell(tmpCells[cell.X][cell.Y + 1]);
                TopRight.BindCell(tmpCells[cell.X + 1][cell.Y + 1]);
                BottomRight.BindCell(tmpCells[cell.X + 1][cell.Y]);
                _removedType = MatchType.None;
                _waitItem = false;
                explodespecialItems.Clear();
                containBottle.Clear();

                // The colour list always comes from cellGroups[0]; SodaItemEntity accepts only 4
                // or 5 colours, so that group must yield that many after orange is dropped.
                CellGroup group = LevelDataManager.Instance.cellGroups[0];
                for (int i = 0; i < group.items.Length; i++)
                {
                    MatchType matchType = EnumTools.ToMatchType(EnumTools.ToItemType(group.items[i].tileId));
                    if (matchType != MatchType.Orange)
                    {
                        containBottle.Add(matchType);
                    }
                }
            }
        }

        public override void LevelCell()
        {
            if (curCell != null)
            {
                // The cell is only cleared if it still holds this item, so an item that has taken
                // the cell since is not removed.
                if (curCell.curItem == this)
                {
                    curCell.ClearItem();
                }
                curCell = null;
                BottomRight.LevelCell();
                TopLeft.LevelCell();
                TopRight.LevelCell();
            }
        }

        public override void ShowBiliBiliAnim()
        {
            SoundManager.Instance.Play(SoundType.Game_Goods_CannotRemovw, PlayMode.Normal);
            AnimationManager.Instance.PlayBigWrongAnimation(this,this.ItemEntity.m_WrongTransform);
        }

        public override ItemType GetItemType()
        {
            return ItemType.Doll;
        }

        public override void RecordSpecialItemExInfo(SpecialItem specialItem, Direction comingFrom)
        {
            // Each special item removes at most one bottle; the list is cleared in SetCell.
            if(explodespecialItems.Contains(specialItem))
            {
                return;
            }
            explodespecialItems.Add(specialItem);
            SetRandomBottle();
        }

        private void SetRandomBottle()
        {
            // Random.Range with ints excludes the upper bound, so the index falls in 0 to Count-1.
            _removedType = containBottle[Random.Range(0, containBottle.Count)];
        }

        public override bool CanEffectByNeighber(MatchType sourceType)
        {
            // True only when a bottle of the neighbour's colour is still inside; that colour is
            // then the one TryExplode removes.
            if(containBottle.Contains(sourceType))
            {
                _removedType = sourceType;
                return true;
            }
            return false;
        }

        public override bool CanExBySupperMagic()
        {
            return true;
        }

        public override void ExplodeBySuperMagicItem()
        {
            // Each pass removes containBottle[0] through RemoveItem, so every bottle yields its
            // own collect animation and score before the item is destroyed.
            while (containBottle.Count > 0)
            {
                _removedType = containBottle[0];
                RemoveItem();
            }
            EffectEntity entity = EffectManager.Instance.ShowEffect(GameEffectType.SODA_GLASSWOOD_DESTORY, curCell);
            entity.PlayOnce();
            ItemEntity.OnRemove();
            Destory();
        }

        public override bool CanFall()
        {
            return false;
        }

        public override bool HasScore()
        {
            return true;
        }

        public override bool InBubble()
        {
            return false;
        }

        /// <summary>
        /// Removes the pending bottle, if any, and destroys the item once the list is empty; it
        /// returns false either way. With four bottles, four coloured hits empty it and the fourth
        /// destroys it.
        /// </summary>
        public override bool TryExplode()
        {
            if (_removedType != MatchType.None)
            {
                RemoveItem();
            }
            if (containBottle.Count == 0)
            {
                SoundManager.Instance.PlayAudioAccos(SoundType.Game_Doll_Explode, PlayMode.Normal,null,1f,false);
                EffectEntity entity = EffectManager.Instance.ShowEffect(GameEffectType.SODA_GLASSWOOD_DESTORY, curCell);
                entity.PlayOnce();
                ItemEntity.OnRemove();
                Destory();
            }
            return false;
        }

        private void RemoveItem()
        {
            // The entity lookup and GetGameEffect below both read _removedType, so it is reset to
            // None only at the end of this method.
            var startTransform = ItemEntity.RemoveBottle(_removedType);
            containBottle.Remove(_removedType);

            // A collect item is created on this cell and shown with the bottle's colour image;
            // other colours leave the image null.
            CollectItem collectItem = LevelManager.Instance.CreateItem(ItemType.Collect,TileId.None, curCell) as CollectItem;
            CollectItemEntity collectEntity = LevelEntityManager.Instance.GetItemEntity(collectItem) as CollectItemEntity;
            collectItem.SetCell(curCell);
            string goalImg = null;
            switch (_removedType)
            {
                case MatchType.Green:
                    goalImg = "bottle_wawa_green.png";
                    break;
                case MatchType.Blue:
                    goalImg = "bottle_wawa_blue.png";
                    break;
                case MatchType.Yellow:
                    goalImg = "bottle_wawa_yellow.png";
                    break;
                case MatchType.Purple:
                    goalImg = "bottle_wawa_purple.png";
                    break;
                case MatchType.Red:
                    goalImg = "bottle_wawa_red.png";
                    break;
            }

            collectEntity.SetGoalImg((goalImg));
            collectEntity.SetSize(new Vector2(48f, 70f));
            RatCollectAnimation animation = AnimationManager.Instance.AppendCollectAnimation(collectItem, AnimType.CollectRat,
                ItemType.Doll) as RatCollectAnimation;
            // The collect animation starts at the removed bottle's FX point, and the same
            // transform positions the glass effect.
            animation.SetPosition(startTransform.position);
            animation.SetIsdecreaseGoal(true);

            SodaEffectEntity entity = EffectManager.Instance.ShowEffect(GetGameEffect(), curCell) as SodaEffectEntity;
            entity.SetEffect(startTransform);
            entity.Play();
            SoundManager.Instance.PlayAudioAccos(SoundType.Game_Doll_Remove, PlayMode.Normal,null,1f,false);
            ScoreManager.Instance.RaiseScore(this.Score());
            _removedType = MatchType.None;
        }

        private GameEffectType GetGameEffect()
        {
            if(_removedType == MatchType.Red)
            {
                return GameEffectType.SODA_GLASSDESTORY_R;
            }
            else if (_removedType == MatchType.Green)
            {
                return GameEffectType.SODA_GLASSDESTORY_G;
            }
            else if (_removedType == MatchType.Blue)
            {
                return GameEffectType.SODA_GLASSDESTORY_B;
            }
            else if (_removedType == MatchType.Purple)
            {
                return GameEffectType.SODA_GLASSDESTORY_P;
            }
            else if (_removedType == MatchType.Yellow)
            {
                return GameEffectType.SODA_GLASSDESTORY_Y;
            }
            // Colours other than the five bottle colours fall back to SOLID_EX.
            return GameEffectType.SOLID_EX;
        }

        protected override void ShowExStartAnimation()
        {
        }

        public List<MatchType> GetMatchTypes()
        {
            // Returns the live list, not a copy, so changes here are what SodaItemEntity sees on
            // its next bind.
            return this.containBottle;
        }

        public override void Destory(bool callByanimation = false)
        {
            base.Destory();
            TopLeft = null;
            TopRight = null;
            // Only BottomRight, the sub-item that reports an entity, is destroyed; TopLeft and
            // TopRight are just released.
            BottomRight.Destory();
            BottomRight = null;
        }

        /// <summary>
        /// Looked up once from LevelEntityManager and cached in sodaItemEntity.
        /// </summary>
        private SodaItemEntity ItemEntity
        {
            get
            {
                if (sodaItemEntity == null)
                {
                    sodaItemEntity = LevelEntityManager.Instance.GetItemEntity(this) as SodaItemEntity;
                }
                return sodaItemEntity;
            }
        }
    }
}
