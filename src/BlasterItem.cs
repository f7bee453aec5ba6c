/*
 * Implements a colour collector. SetData reads its settings, builds three BlasterFakeItem helpers
 * and registers with CollectorItemsController, and SetCell spreads the helpers over the other
 * three cells. Every piece goes through StartCollectingItem when sent and OnItemCollectCompleted
 * when it lands. Once the landed count reaches capacity, it raises the level's block counter and
 * asks the entity to play the launch. ExporeDirectionItems and AcceptDirectionItemsFalls work as a
 * pair over _laneCells: the first closes the lanes to falls and explodes their contents, the
 * second reopens them.
 */
using System.Collections.Generic;

namespace IxroLia
{
    /// <summary>
    /// Big rocket: a 2x2 collector (this item on the bottom-left cell, BlasterFakeItems on the
    /// others) that takes plain pieces of its colour. Once Capacity pieces have landed it launches
    /// (BlasterItemEntity.Expore) and clears the two lanes in front of it up to the board edge.
    /// Detail slots: MatchType, Direction, Capacity, Order.
    /// </summary>
    public class BlasterItem : CollectorItem
    {
        public Direction RocketDirection;
        private BlasterFakeItem[] _fakes;
        private int _capacity;
        /// <summary>
        /// _count holds pieces that have landed and _waitingCount pieces still in flight;
        /// IsAvailable counts both against capacity.
        /// </summary>
        private int _count;
        private int _waitingCount;
        private bool _launched;
        private readonly List<Cell> _laneCells = new List<Cell>();

        public override void SetData(ItemData data)
        {
            base.SetData(data);
            ItemDetail detail = data.detail;
            // With no detail the blaster defaults to Red, Up and capacity 0, which makes
            // IsAvailable false from the start.
            ColorMatchType = detail == null ? MatchType.Red : (MatchType)detail.GetValue((int)DetailType.MatchType);
            RocketDirection = detail == null ? Direction.Up : (Direction)detail.GetValue((int)DetailType.Direction);
            _capacity = detail == null ? 0 : detail.GetValue((int)DetailType.Capacity);
            // Order falls back to the item id when the slot is absent. Register pairs Order with
            // the colour to turn away a second blaster of the same colour and Order.
            Order = detail != null && detail.HasKey((int)DetailType.Order) ? detail.GetValue((int)DetailType.Order) : id;
            _count = 0;
            _waitingCount = 0;
            _launched = false;
            _laneCells.Clear();
            // New fakes are built on every SetData. SetCell binds index 0 top-left, 1 top-right
            // and 2 bottom-right.
            _fakes = new BlasterFakeItem[3];
            for (int i = 0; i < 3; i++)
            {
                ItemData fakeData = ItemDataFactory.GetItemData();
                fakeData.type = ItemType.FakeBlaster;
                fakeData.tileId = TileId.None;
                _fakes[i] = ItemFactory.CreateItem(fakeData) as BlasterFakeItem;
                _fakes[i].MasterItem = this;
            }
            // The returned id is not checked. A blaster refused as a duplicate stays out of the
            // group, so the controller's colour lookups never return it.
            CollectorItemsController.Instance.GetBlasters().Register(this);
        }

        public override void SetCell(Cell cell)
        {
            if (curCell != cell)
            {
                curCell = cell;
                Cell[][] cells = LevelManager.Instance.RealCells;
                _fakes[0].BindCell(cells[cell.X][cell.Y + 1]);
                _fakes[1].BindCell(cells[cell.X + 1][cell.Y + 1]);
                _fakes[2].BindCell(cells[cell.X + 1][cell.Y]);
            }
        }

        public override bool IsAvailable()
        {
            // Pieces in flight count as taken. Example: capacity 5 with 3 landed and 2 flying
            // gives 5 - 5 = 0, so no more pieces are routed here.
            return !_launched && _capacity - (_count + _waitingCount) > 0;
        }

        public override void StartCollectingItem()
        {
            _waitingCount++;
        }

        public override void OnItemCollectCompleted()
        {
            // One piece moves from in flight to landed. The entity is used without a null check,
            // so it must exist whenever a piece lands.
            _count++;
            _waitingCount--;
            BlasterItemEntity entity = LevelEntityManager.Instance.GetItemEntity(this) as BlasterItemEntity;
            entity.ShowCollectProgress(_count, _capacity, true);
            // _launched makes the launch happen once, even if more pieces land after capacity is
            // reached.
            if (!_launched && _count >= _capacity)
            {
                _launched = true;
                // Released by the entity once the lanes are cleared.
                LevelManager.Instance.IncreaseBlock();
                entity.ShowExpore();
            }
        }

        /// <summary>
        /// Explodes everything in the two lanes ahead and holds falls into them.
        /// </summary>
        public void ExporeDirectionItems()
        {
            LevelManager lManager = LevelManager.Instance;
            int width = lManager.GetWdith();
            int height = lManager.GetHeight();
            Cell[][] cells = lManager.cells;
            int x = curCell.X;
            int y = curCell.Y;
            _laneCells.Clear();
            // The two lanes are the blaster's columns x and x+1, or its rows y and y+1. Up and
            // Right start at +2 to step past the blaster's own cells, while Down and Left start
            // right next to it. Example: at (3,4) facing Up on a board of height 9, the lanes are
            // (3,6..8) and (4,6..8).
            for (int lane = 0; lane < 2; lane++)
            {
                switch (RocketDirection)
                {
                    case Direction.Up:
                        for (int j = y + 2; j < height; j++) _laneCells.Add(cells[x + lane][j]);
                        break;
                    case Direction.Down:
                        for (int j = y - 1; j >= 0; j--) _laneCells.Add(cells[x + lane][j]);
                        break;
                    case Direction.Left:
                        for (int i = x - 1; i >= 0; i--) _laneCells.Add(cells[i][y + lane]);
                        break;
                    case Direction.Right:
                        for (int i = x + 2; i < width; i++) _laneCells.Add(cells[i][y + lane]);
                        break;
                }
            }
            int score = 0;
            foreach (Cell cell in _laneCells)
            {
                // Every lane cell rejects falls, empty or not, so nothing drops into a lane until
                // AcceptDirectionItemsFalls runs.
                cell.RejectsFallInside();
                if (!CellTools.HasItem(cell))
                {
                    continue;
                }
                Item item = cell.curItem;
                // Items that resist super magic are only shaken and add nothing to the score.
                if (item.CanExBySupperMagic())
                {
                    score += item.Score();
                    item.ExplodeBySuperMagicItem();
                }
                else
                {
                    cell.ShakeBubble();
                }
            }
            // The blaster's own Score is added to the total of the destroyed items in a single
            // RaiseScore call.
            ScoreManager.Instance.RaiseScore(score + Score());
        }

        public void AcceptDirectionItemsFalls()
        {
            foreach (Cell cell in _laneCells)
            {
                cell.AcceptsFallInside();
            }
            // Emptying the list makes a repeated call reopen nothing further.
            _laneCells.Clear();
        }

        /// <summary>
        /// Frees the cells the fake items held.
        /// </summary>
        public void ClearCells()
        {
            foreach (BlasterFakeItem fake in _fakes)
            {
                fake.LevelCell();
            }
        }

        public GameEffectType GetExporeEffectType()
        {
            // Any colour not listed, Red included, falls through to the red effect.
            switch (ColorMatchType)
            {
                case MatchType.Blue: return GameEffectType.SuperMagicDestroy_Blue;
                case MatchType.Green: return GameEffectType.SuperMagicDestroy_Green;
                case MatchType.Purple: return GameEffectType.SuperMagicDestroy_Purple;
                case MatchType.Yellow: return GameEffectType.SuperMagicDestroy_Yellow;
                default: return GameEffectType.SuperMagicDestroy_Red;
            }
        }

        public override bool CanFall()
        {
            return false;
        }

        public override bool Touchable()
        {
            return false;
        }

        public override bool InBubble()
        {
            return false;
        }

        public override bool IsMagicEffectable()
        {
            return false;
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

        public override bool CanCastShadow()
        {
            return true;
        }

        /// <summary>
        /// Left empty, so a super-magic blast reaching the blaster leaves it untouched;
        /// CanExBySupperMagic returns false as well.
        /// </summary>
        public override void ExplodeBySuperMagicItem()
        {
        }
    }
}
