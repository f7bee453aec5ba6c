/*
 * Models a four-cell bird as one main Item plus three BBirdSubItem helpers. Init creates the
 * helpers and SetCell re-binds them, so the board sees the bird on all four cells while only this
 * item keeps state. Update waits for the bird to rest on floor cells, then marks it rescued,
 * squashes the entity and starts a timed Rescue task that explodes the home cell. TryExplode
 * refuses until that flag is set, so matches and specials cannot remove the bird before the
 * rescue. LevelCell and Destory carry the same clean-up over to the helpers.
 */
using System.Collections;

namespace IxroLia
{
    /// <summary>
    /// 2x2 duck to bring down. This item owns the bottom-left cell and three BBirdSubItems fill
    /// the others (the bottom-right one carries the entity). It falls only when both columns
    /// below are free, and is rescued once its bottom row rests on the floor.
    /// </summary>
    public class BigBirdItem : Item
    {
        public BBirdSubItem BottomRight;
        public BBirdSubItem TopLeft;
        public BBirdSubItem TopRight;
        private bool _rescued;

        /// <summary>
        /// base.Init runs first. _rescued is reset so a reinitialised bird can be rescued again,
        /// and only the bottom-right helper is created as the main sub item.
        /// </summary>
        protected override void Init(ItemData data)
        {
            base.Init(data);
            _rescued = false;
            TopLeft = CreateSubItem(false);
            TopRight = CreateSubItem(false);
            BottomRight = CreateSubItem(true);
        }

        /// <summary>
        /// Each helper is a FakeDuck with no tile. It is linked back through mainItem, so calls on
        /// a helper can reach this bird.
        /// </summary>
        private BBirdSubItem CreateSubItem(bool bottomRight)
        {
            ItemData data = ItemDataFactory.GetItemData();
            data.type = ItemType.FakeDuck;
            data.tileId = TileId.None;
            BBirdSubItem item = ItemFactory.CreateItem(data) as BBirdSubItem;
            item.mainItem = this;
            item.isMainSubItem = bottomRight;
            return item;
        }

        /// <summary>
        /// Every check must pass: not yet rescued, on a cell, not dropping, not exploded, and both
        /// bottom cells (its own and BottomRight's) are floor. Any single failure returns early,
        /// and the check runs again on a later call.
        /// </summary>
        public void Update()
        {
            if (_rescued || curCell == null || Dropping || IsExploded() || !curCell.IsFloor
                || BottomRight.curCell == null || !BottomRight.curCell.IsFloor)
            {
                return;
            }
            // The flag is set before the delayed task so that later Update calls queue no second
            // rescue, and so that TryExplode starts accepting.
            _rescued = true;
            BigBirdItemEntity entity = LevelEntityManager.Instance.GetItemEntity(this) as BigBirdItemEntity;
            if (entity != null)
            {
                entity.SquashItemForRescue();
            }
            TaskManager.Instance.CreateTask(Rescue());
        }

        private IEnumerator Rescue()
        {
            // The delay is multiplied by TimeScale: at 1 it is 0.22 s, at 0.5 it is 0.11 s.
            // curCell is re-checked after the wait because the bird may have left its cell in the
            // meantime.
            yield return TaskManager.Instance.GetWaitForSecond(0.22f * GameSpeedManager.Instance.TimeScale);
            if (curCell != null)
            {
                LevelManager.Instance.ExplodeCell(curCell, null);
            }
        }

        public override bool TryExplode()
        {
            // Short-circuits: while _rescued is false, base.TryExplode is not even called.
            return _rescued && base.TryExplode();
        }

        /// <summary>
        /// The right column must have a free cell below too, so the bird moves in one piece.
        /// </summary>
        public override bool CanFall()
        {
            if (BottomRight == null || BottomRight.curCell == null)
            {
                return false;
            }
            // The cell below is read from the bottom-right helper's cell, so only the right column
            // is tested here. The fall is refused if that cell is missing, absent, occupied or
            // refuses falls.
            Cell below = BottomRight.curCell.FirstExistingBottomCell;
            return below != null && below.Exists && !below.HasItem && below.CanItemsFallInside();
        }

        public override void OnDropEnded()
        {
            BigBirdItemEntity entity = LevelEntityManager.Instance.GetItemEntity(this) as BigBirdItemEntity;
            if (entity != null)
            {
                entity.SquashItemAfterFall();
            }
        }

        /// <summary>
        /// Needs cells to the right and above; the sub items follow this item's cell.
        /// </summary>
        public override void SetCell(Cell cell)
        {
            // Reads cells[X + 1] and Y + 1 directly, so the bird's cell must not be in the last
            // column or the top row. Re-binding is skipped when the cell is unchanged.
            if (curCell != cell)
            {
                curCell = cell;
                Cell[][] cells = LevelManager.Instance.RealCells;
                TopLeft.BindCell(cells[cell.X][cell.Y + 1]);
                TopRight.BindCell(cells[cell.X + 1][cell.Y + 1]);
                BottomRight.BindCell(cells[cell.X + 1][cell.Y]);
            }
        }

        public override void LevelCell()
        {
            if (curCell != null)
            {
                // The cell is cleared only if it still points at this bird, so an item that has
                // already moved into it is not wiped.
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

        public override void Destory(bool callByanimation = false)
        {
            base.Destory(callByanimation);
            // Only BottomRight, the helper that carries the entity, is destroyed alongside the
            // bird here.
            BottomRight.Destory();
        }

        public override bool CanCollect()
        {
            return true;
        }

        public override AnimType GetShouJiType()
        {
            return AnimType.CollectBird;
        }

        public override void PlayExSound()
        {
        }

        public override bool CanEXByMagic()
        {
            return false;
        }

        public override bool CanExBySupperMagic()
        {
            return false;
        }

        public override bool CanExByHammer()
        {
            return false;
        }

        public override bool Touchable()
        {
            return false;
        }

        public override bool CanCastShadow()
        {
            return true;
        }
    }
}
