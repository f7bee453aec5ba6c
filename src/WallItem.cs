using System.Collections;
using System.Collections.Generic;
using System;

namespace IxroLia
{

    /// <summary>
    /// Wall tile grouped by colour and Order under one master. The master counts collected pieces
    /// up to _capacity, then bursts every wall in its group at once. Child tiles carry no count of
    /// their own.
    /// </summary>
    public class WallItem : CollectorItem
    {
        private Item _innerItem = null;
        public WallItem MasterItem = null;
        public float WallMaxLength = 0;
        public float InitWaitTime = 0;
        public float WallCenterX = 0;
        public float WallCenterY = 0;
        public bool IsMasterItem = false;

        public override Item InnerItem
        {
            get
            {
                return _innerItem;
            }
        }

        /// <summary>
        /// Does nothing when there is no inner tile. Otherwise it creates the inner item's entity,
        /// moves it under the wall's inner container at zero offset and hides it until the wall
        /// bursts.
        /// </summary>
        public void OnCreateInnerItemEnrity()
        {
            if (_innerTile == TileId.Empty) return;
            LevelEntityManager.Instance.CreateItemEntity(_innerItem);
            if(_innerItem.hasEntity())
            {
                ItemEntity innerEntity = LevelEntityManager.Instance.GetItemEntity(_innerItem);
                // The entity's state is stored before it is moved to the wall's layer, and
                // ExtractSubItem later restores it with ResetState.
                if(!innerEntity.IsSameLayer(this.ItemEntity))
                {
                    innerEntity.StoreState(false);
                    innerEntity.SetToSameLayer(this.ItemEntity);
                }
                innerEntity.transform.SetParent(this.ItemEntity.InnerContainer, false);
                innerEntity.ShowContainer();
                innerEntity.transform.localPosition = UnityEngine.Vector3.zero;
                innerEntity.transform.localEulerAngles = UnityEngine.Vector3.zero;
                innerEntity.IsInner = true;
                innerEntity.gameObject.SetActive(false);
                _innerItem.OnInnered();
            }
        }



        public List<WallItem> _children = null;

        public override bool CanEffectByNeighber(MatchType sourceType)
        {
            return false;
        }

        private bool IsWallItem(Cell cell)
        {
            return cell != null && cell.Exists && cell.HasItem && cell.curItem is WallItem;
        }

        public override bool TryExplode()
        {
            return true;
        }

        /// <summary>
        /// Moves the inner entity back beside the wall at the wall's sibling index so it takes the
        /// wall's place in draw order. It also clears the inner flag before the item is handed out.
        /// </summary>
        public override Item ExtractSubItem()
        {
            if (_innerTile == TileId.Empty) return null;
            if (_innerItem != null)
            {
                ItemEntity innerEntity = LevelEntityManager.Instance.GetItemEntity(_innerItem);
                if (innerEntity != null)
                {
                    innerEntity.transform.parent = ItemEntity.transform.parent;
                    innerEntity.transform.SetSiblingIndex(ItemEntity.transform.GetSiblingIndex());
                    innerEntity.ResetState();
                    innerEntity.IsInner = false;
                }
            }
            return _innerItem;
        }

        private bool GetWallItem(Cell cell)
        {
            return cell != null && cell.Exists && cell.HasItem && cell.curItem is WallItem;
        }

        public override bool CanFall()
        {
            return false;
        }

        public override bool Touchable()
        {
            return false;
        }

        public override bool CanShadowDrop()
        {
            return true;
        }

        /// <summary>
        /// Resets all collector state because item instances may be reused through SetData.
        /// </summary>
        public override void SetData(ItemData data)
        {
            base.SetData(data);
            ItemDetail detail = data.detail;
            switch (this.GetTileId())
            {
                case TileId.WallBlue:
                    ColorMatchType = MatchType.Blue;
                    break;
                case TileId.WallGreen:
                    ColorMatchType = MatchType.Green;
                    break;
                case TileId.WallRed:
                    ColorMatchType = MatchType.Red;
                    break;
                case TileId.WallYellow:
                    ColorMatchType = MatchType.Yellow;
                    break;
                case TileId.WallOrange:
                    ColorMatchType = MatchType.Orange;
                    break;
                case TileId.WallPurple:
                    ColorMatchType = MatchType.Purple;
                    break;
            }

            MasterItem = null;
            IsMasterItem = false;
            _capacity = 0;
            _count = 0;
            _waitingCount = 0;
            _readyToLaunch = false;
            _isRunning = false;
            // Detail slot 13 marks the master (0 means master) and slot 12 holds the group Order.
            // Slot 9 holds the inner tile, while capacity and position in slots 11, 17 and 18 are
            // read only for masters.
            IsMasterItem = (detail.GetValue(13) == 0) ? true : false;
            Order = detail.GetValue(12);
            _innerTile = (TileId)detail.GetValue(9);
            posX = 0;
            posY = 0;
            if(_innerTile!=TileId.Empty)
            {
                ItemData innerData = ItemDataFactory.GetItemData();
                innerData.type = _innerTile.ToItemType();
                innerData.tileId = _innerTile;
                _innerItem = ItemFactory.CreateItem(innerData);
            }
            if (IsMasterItem)
            {
                _children = new List<WallItem>();
                _capacity = detail.GetValue(11);
                posX = detail.GetValue(17);
                posY = detail.GetValue(18);
            }
        }

        public int _capacity = 0;
        private int _count = 0;
        private int _waitingCount = 0;
        private bool _readyToLaunch = false;
        private bool _isRunning = false;
        public TileId _innerTile = TileId.Empty;

        public override ItemType GetInnerType()
        {
            return _innerTile.ToItemType();
        }

        /// <summary>
        /// Master only: plays the group animation, waits 0.5 s, explodes each grouped cell and then
        /// releases the block taken in StartCollectingItem.
        /// </summary>
        public IEnumerator TrackWall()
        {
            if (IsMasterItem)
            {
                this._isRunning = true;
                ItemEntity.PlayFanAni();
                foreach (WallItem subWallItem in _children)
                {
                    subWallItem.ItemEntity.PlayCloudFly();
                }
                yield return TaskManager.Instance.GetWaitForSecond(0.5f);
                List<WallItem> itemList = _children;   
                foreach (WallItem wallItem in itemList)
                {
                    TileId id = wallItem._innerTile;
                    Cell cell = wallItem.curCell;
                    LevelManager.Instance.ExplodeCell(cell, null);
                }
                LevelManager.Instance.DecreaseBlock();
            }
        }

        /// <summary>
        /// Only masters are registered with the walls controller, so only they unregister.
        /// </summary>
        public override void Destory(bool callByanimation = false)
        {
            if (IsMasterItem)
            {
                CollectorItemsController.Instance.GetWalls().UnRegister(this);
            }
            SoundManager.Instance.PlayAudioAccos(SoundType.Game_Cloud_Disperse);
            base.Destory(callByanimation);
        }

        /// <summary>
        /// Re-links a wall group at runtime. A master registers and gathers same-colour, same-Order
        /// non-master walls from the whole board. A child attaches itself to the active master
        /// found by colour and Order.
        /// </summary>
        public void ReSetLinkItem()
        {
            if (IsMasterItem)
            {
                _children = new List<WallItem>();
                MasterItem = this;
                _children.Add(this);
                int index = CollectorItemsController.Instance.GetWalls().Register(this);
                // A return of -1 means another master already holds this Order; linking stops, so
                // the inner item entity is not created.
                if (index == -1)
                {
                    Logger.LogError("Order 存在相同的主元素:" + MasterItem.Order);
                    return;
                }
                int width = LevelManager.Instance.GetWdith();
                int height = LevelManager.Instance.GetHeight();
                Cell[][] cells = LevelManager.Instance.cells;
                for (int x = 0; x < width; x++)
                {
                    for (int y = 0; y < height; y++)
                    {
                        Cell cell = cells[x][y];
                        if (IsWallItem(cell))
                        {
                            WallItem wallItem = cell.curItem as WallItem;
                            if (!wallItem.IsMasterItem && ColorMatchType == wallItem.ColorMatchType)
                            {
                                if (Order == wallItem.Order)
                                {
                                    wallItem.MasterItem = this;
                                    if (!_children.Contains(wallItem))
                                    {
                                        _children.Add(wallItem);
                                    }
                                }
                            }
                        }
                    }
                }
                CalBoard();
                foreach (WallItem wallItem in _children)
                {
                    wallItem.ItemEntity.MakeSequence();
                }
            }
            else
            {
                WallItem master = CollectorItemsController.Instance.GetWalls().FindActiveItemByOrder(ColorMatchType, Order);
                if (master != null)
                {
                    if (!master._children.Contains(this))
                    {
                        master._children.Add(this);
                        master.ItemEntity.OnUpdateItem();
                    }
                    MasterItem = master;
                    CalBoard();
                    foreach (WallItem wallItem in master._children)
                    {
                        wallItem.ItemEntity.MakeSequence();
                    }
                }
                else
                {
                    // A child placed before its master stays unlinked, and MasterItem remains
                    // null.
                    Logger.LogError("配置错误，必须先配置父亲才能配置儿子。");
                }
            }
            OnCreateInnerItemEnrity();
            ItemEntity.OnUpdateItem();
        }

        public int posX = 0;
        public int posY = 0;

        /// <summary>
        /// Computes the group's bounding box, centre and largest half-extent. Example: children at
        /// x 2..3, y 4..5 (an even count) give centre (2.5, 4.5), extents of 1, WallMaxLength 1 and
        /// InitWaitTime 2 - (1 - 1.5) × 0.8 = 2.4.
        /// </summary>
        private void CalBoard()
        {
            // The starting values of 100 and 0 assume board coordinates stay between 0 and 100.
            int left = 100;
            int right = 0;
            int top = 0;
            int bottom = 100;
            foreach (WallItem wallItem in MasterItem._children)
            {
                if (left > wallItem.curCell.X)
                {
                    left = wallItem.curCell.X;
                }
                if (right < wallItem.curCell.X)
                {
                    right = wallItem.curCell.X;
                }
                if (bottom > wallItem.curCell.Y)
                {
                    bottom = wallItem.curCell.Y; ;
                }
                if (top < wallItem.curCell.Y)
                {
                    top = wallItem.curCell.Y;
                }
            }
            // With an odd count the master's own cell is used as the centre; with an even count
            // the box midpoint is used.
            if (MasterItem._children.Count %2 == 1)
            {
                MasterItem.WallCenterX = MasterItem.curCell.X;
                MasterItem.WallCenterY = MasterItem.curCell.Y;
            }
            else
            {
                MasterItem.WallCenterX = (left + right) * 0.5f;
                MasterItem.WallCenterY = (top + bottom) * 0.5f;
            }
            float offsetX = right - MasterItem.WallCenterX + 0.5f;
            float offsetY = top - MasterItem.WallCenterY + 0.5f;
            MasterItem.WallMaxLength = offsetY >= offsetX ? offsetY : offsetX;

            // Larger walls wait less, and the wait is clamped to 0 once WallMaxLength reaches 4.
            MasterItem.InitWaitTime = 2 - (MasterItem.WallMaxLength - 1.5f) * 0.8f;
            if (MasterItem.InitWaitTime < 0) MasterItem.InitWaitTime = 0;
            
        }

        /// <summary>
        /// Same linking as the master branch of ReSetLinkItem, run after all entities load. Here
        /// the register index is not checked, and non-masters rely on a master collecting them.
        /// </summary>
        public override void OnAllEntityLoadFinish()
        {
            if (IsMasterItem)
            {
                _children.Clear();
                MasterItem = this;
                _children.Add(this);
                CollectorItemsController.Instance.GetWalls().Register(this);
                int width = LevelManager.Instance.GetWdith();
                int height = LevelManager.Instance.GetHeight();
                Cell[][] cells = LevelManager.Instance.cells;
                for (int x = 0; x < width; x++)
                {
                    for (int y = 0; y < height; y++)
                    {
                        Cell cell = cells[x][y];
                        if (IsWallItem(cell))
                        {
                            WallItem wallItem = cell.curItem as WallItem;
                            if (!wallItem.IsMasterItem && ColorMatchType == wallItem.ColorMatchType)
                            {
                                if (Order == wallItem.Order)
                                {
                                    wallItem.MasterItem = this;
                                    if (!_children.Contains(wallItem))
                                    {
                                        _children.Add(wallItem);
                                    }
                                }
                            }
                        }
                    }
                }
                CalBoard();
                foreach (WallItem wallItem in _children)
                {
                    wallItem.ItemEntity.MakeSequence();
                }
            }
            OnCreateInnerItemEnrity();
            ItemEntity.OnUpdateItem();
        }


        public override ItemType GetItemType()
        {
            return ItemType.Wall;
        }

        public override bool InBubble()
        {
            return false;
        }

        public override Item GetSubItem()
        {
            return InnerItem;
        }

        public override bool CanEXByMagic()
        {
            return false;
        }

        public override bool CanExBySupperMagic()
        {
            return false;
        }

        public override bool CanExByMine()
        {
            return false;
        }

        public override bool CanExByCar()
        {
            return false;
        }

        public override bool CanExByHammer()
        {
            return false;
        }

        private WallItemEntity ItemEntity
        {
            get
            {
                if (wallEntity == null)
                {
                    wallEntity = LevelEntityManager.Instance.GetItemEntity(this) as WallItemEntity;
                }
                return wallEntity;
            }
        }

        /// <summary>
        /// Capacity counts pieces already collected plus pieces still in flight, so a group is
        /// never over-filled.
        /// </summary>
        public override bool IsAvailable()
        {
            return _capacity - (_count + _waitingCount) > 0;
        }

        public override void StartCollectingItem()
        {
            _waitingCount++;
            // The block is taken once, when in-flight plus done reach capacity, and released in
            // TrackWall after the burst.
            if (!_readyToLaunch && (_waitingCount + _count) >= _capacity)
            {
                _readyToLaunch = true;
                if(!_isRunning)
                {
                    LevelManager.Instance.IncreaseBlock();
                }
            }
        }

        private WallItemEntity wallEntity = null;

        public override void OnItemCollectCompleted()
        {
            _count++;
            _waitingCount--;
            // Once all pieces have landed, the burst starts unless it is already running.
            int countRemain = _capacity - _count;
            if (countRemain > 0)
            {
                ItemEntity.UpdateCount(countRemain);
            }
            else
            {
                if(!_isRunning)
                {
                    TaskManager.Instance.CreateTask(TrackWall());
                }
                ItemEntity.UpdateCount(0);
            }
        }

        private IEnumerator WaitCollectAnimation()
        {
            yield return 0.1f;
        }

        private IEnumerator ExplodeWall()
        {
            yield break;
        }
    }
}
