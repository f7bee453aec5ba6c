/*
 * Holds the state of one board cell: its item, neighbours, bubble status and falling rules. Item
 * changes notify LevelMatchManager, and adding or removing a bubble keeps BubbleController's count
 * and the bubble goal in step. A pending generator item or bubble is recorded first and applied
 * later through ApplyReservedItem or ApplyReservedBubble. A counter decides whether items may fall
 * into the cell.
 */
using System;
using UnityEngine;

namespace IxroLia
{
   

    public class Cell
    {
        public int X;
        public int Y;
        public int PosX;    //cell的坐标位置x
        public int PosY;    //cell的坐标位置Y
        public int XOffset; //x偏移量
        public int YOffset; //y偏移量
        public bool isFilling = false;  //标记cell中是否在填充新元素
        public int Index;
        public bool Exists;
        public bool FixInScroll;
        private Item _curItem;

        /// <summary>
        /// Eight slots; the direction properties read index 0 as left, 1 as right, 2 as below and 3
        /// as up.
        /// </summary>
        public Cell[] neigbours;
        public bool hasBubble;

        /// <summary>
        /// Item type waiting for ApplyReservedItem; 0 means none.
        /// </summary>
        private int _reservedItemType = 0;
        /// <summary>
        /// Number of outstanding rejections; items may fall inside only while it is 0.
        /// </summary>
        private int _canItemsFallInside = 0;

        public Cell FirstExistingBottomCell;
        public CellEntity cellEntity = null;
        public int LastBubbleRemoved;

        public static int Bubble_Score
        {
            get
            {
                return ItemScoreHelper.GetScore(ItemType.Bubble);
            }
        }

        /// <summary>
        /// 初始化设置 cell 的信息
        /// </summary>
        public void Init()
        {
            // Keeps an existing neighbour array and only clears its slots, so a reused cell drops
            // old links without reallocating.
            this.isFilling = false;
            if (this.neigbours == null)
            {
                this.neigbours = new Cell[8];
            }
            for (int i = 0; i < 8; i++)
            {
                this.neigbours[i] = null;
            }
        }

        public Item curItem
        {
            get { return _curItem; }
        }

        public void SetItem(Item item)
        {
            // Assigning the same item again sends no update notification.
            if (this._curItem != item)
            {
                this._curItem = item;
                LevelMatchManager.Instance.NotifyUpdate();

            }
        }

        private bool m_isFloor;
        /// <summary>
        /// 把 cell 的 item 设置为空
        /// </summary>
        public void ClearItem()
        {
            if (this._curItem != null)
            {
                this._curItem = null;
                LevelMatchManager.Instance.NotifyUpdate();
            }
        }

        public void RemoveEntity()
        {

        }

        public void AddBubble(bool isReserved = false)
        {
            // A reservation on a cell that already has a bubble is ignored, but a direct add is
            // not.
            if (isReserved && this.hasBubble)
            {
                return;
            }

            // The bubble count rises for both a reservation and a direct add, so
            // ApplyReservedBubble does not increase it again.
            BubbleController.Instance.IncreaseBubbleCount();

            ReservedForBubble = isReserved;

            // Only a direct add shows the bubble now; a reservation waits for ApplyReservedBubble.
            if (isReserved == false)
            {
                hasBubble = true;
            }
        }

        public void ReserveForItem(int itemType)
        {
            if (this.ReservedForGeneratorItem) return;//如果 cell 是固定好的 则直接返回

            // Blocks falling into the cell until ApplyReservedItem releases it.
            RejectsFallInside();

            this._reservedItemType = itemType;

            this.ReservedForGeneratorItem = true;
        }

        public void ApplyReservedItem()
        {
            if (!ReservedForGeneratorItem)
            {
                return;
            }

            // The flag is cleared before the work, so a failure in the try block does not leave
            // the cell reserved.
            ReservedForGeneratorItem = false;
            
            try
            {
                if (this._reservedItemType != 0)
                {

                    // Any existing item is destroyed first, and it counts toward the goal when its
                    // type is collectible.
                    if (curItem != null)
                    {
                        int itemType = (int)curItem.GetItemType();

                        if (LevelManager.Instance.CanBeCollected(itemType))
                        {
                            LevelManager.Instance.DecreaseGoal(itemType);
                        }

                        curItem.Destory(false);
                    }

                    Item item = LevelManager.Instance.CreateItem((ItemType)_reservedItemType, TileId.None, this);

                    item.SetCell(this);
                    this.SetItem(item);

                    this.cellEntity = LevelEntityManager.Instance.GetCellEntity(this);

                    // Draws the new item with the cell entity just fetched.
                    LevelManager.Instance.ShowItemOrBubble(this, curItem);
                    this._reservedItemType = 0;
                    // Releases the rejection added in ReserveForItem.
                    AcceptsFallInside();
                }
            }
            catch (Exception error)
            {
                Debug.LogError(string.Format("Apply Reserved Item Error:{0} | {1}", error.Message, error.StackTrace));
            }
        }

        public void ApplyReservedBubble(BubbleAnimation animation = null)
        {
            if (!ReservedForBubble)
            {
                return;
            }

            this.ReservedForBubble = false;
            this.hasBubble = true;
            // The throw visual is shown only when an animation is passed; the bubble state changes
            // either way.
            if (animation != null)
            {
                this.cellEntity.ShowThrowedBubble();
            }
        }

        public bool HasItem
        {
            get
            {
                return this._curItem != null;
            }
        }

        public int GetBubbleScoreIfPossible()
        {
            // Returns the bubble score only during the frame in which RemoveBubble ran, and 0 in
            // any other frame.
            if (LastBubbleRemoved != Time.frameCount) return 0;

            return Bubble_Score;
        }

        public void ShakeBubble()
        {
            if (!hasBubble) return;
            if (cellEntity != null)
            {
                cellEntity.ShakeBubble();
            }
        }

        public void RemoveBubble()
        {
            if (!hasBubble) return;

            // Frame stamp read by GetBubbleScoreIfPossible.
            LastBubbleRemoved = Time.frameCount;
            
            hasBubble = false;

            cellEntity.RemoveBubble(true);

            // Each removal lowers both the bubble count and the bubble goal.
            BubbleController.Instance.DecreaseBubbleCount();
            LevelManager.Instance.DecreaseGoal((int)ItemType.Bubble);
        }

        public void RejectsFallInside()
        {
            _canItemsFallInside++;
        }

        public void AcceptsFallInside()
        {
            // Extra accepts are clamped at 0, so they cannot store credit against later
            // rejections.
            _canItemsFallInside--;

            if (_canItemsFallInside < 0)
                _canItemsFallInside = 0;
        }

        public bool CanItemsFallInside()
        {
            return _canItemsFallInside == 0;
        }

        public bool CanItemFallFromThisCell()
        {
            // A receive cell never lets its item fall out, whatever the item.
            return (this.curItem == null || this.curItem.CanFall()) && (IsReceiveCell == false);
        }

        public Cell BelowCell
        {
            get
            {
                return neigbours[2];
            }
        }

        public Cell UpCell
        {
            get
            {
                return neigbours[3];
            }
        }

        public Cell RightCell
        {
            get
            {
                return neigbours[1];
            }
        }

        public Cell LeftCell
        {
            get
            {
                return neigbours[0];
            }
        }

        public bool ReservedForBubble { get; set; }
        public bool ReservedForGeneratorItem { get; set; }

        public bool IsFloor
        {
            // A linked cell, meaning one whose LinkCellId is not 0, is never a floor, even when
            // flagged or a receive cell.
            get { return (m_isFloor || IsReceiveCell) && LinkCellId == 0; }
            set { m_isFloor = value; }
        }
        public bool IsDropCell;
        public bool IsReceiveCell;
        public int FillGroupId;

        public int LinkCellId;
        public Cell LinkCell;
        public int BindEffectId;
        public bool IsLinekCell;
    }
}
