/*
 * Provides move controllers for items that slide between cells. IdleController keeps an item where
 * it is. DirMoveController walks along one axis, while HMoveController and VMoveController only
 * supply the axis and decide which starting Direction counts as forward. Bind must run before
 * MoveTo, because it copies MaxStep, LoopType and Direction from the item. MoveTo returns the next
 * suitable cell and turns back when none lies ahead; at the end of a run it either stops for good
 * (Once) or reverses and counts again.
 */
using UnityEngine;

namespace IxroLia {
    public class IdleController : IMoveController
    {
        public IdleController()
        {
        }

        public void Bind(IMoveItem moveItem) { }
        public Cell MoveTo(Item item)
        {
            return item.curCell;
        }
        public bool NeedAni() {
            return false;
        }
    }

    public class HMoveController : DirMoveController
    {
        public HMoveController()
        {
        }

        protected override Cell GetForwardCell(Cell cell)
        {
            return cell.RightCell;
        }

        protected override Cell GetReverseCell(Cell cell)
        {
            return cell.LeftCell;
        }

        protected override bool IsForwardDirection(Direction direction)
        {
            // Any direction but Left, Up and Down included, starts the item moving right.
            return direction != Direction.Left;
        }
    }

    public class VMoveController : DirMoveController
    {
        #region IMoveController Members

        public VMoveController()
        {
        }

        protected override Cell GetForwardCell(Cell cell)
        {
            return cell.BelowCell;
        }

        protected override Cell GetReverseCell(Cell cell)
        {
            return cell.UpCell;
        }

        protected override bool IsForwardDirection(Direction direction)
        {
            return direction != Direction.Up;
        }
        #endregion
    }

    public class DirMoveController : IMoveController
    {
        private MoveLoopType _loopType;
        private int _maxStep;
        private int _curStep;
        private bool _moveEnded;
        private bool _moveForward;
        public DirMoveController() { }

        public void Bind(IMoveItem moveItem)
        {
            _maxStep = moveItem.MaxStep;
            _curStep = 0;
            _loopType = moveItem.LoopType;
            _moveForward = IsForwardDirection(moveItem.Direction);
            _moveEnded = false;
        }

        public Cell MoveTo(Item item)
        {
            if (_moveEnded)
                return null;

            // Saved so that a reversal can mirror the steps already taken in this run.
            int initStep = _curStep;

            var sourceCell = item.curCell;

            var nextCell = GetNexSuitCell(sourceCell);

            ////如果当前方向上已经没有新格子，切换方向或返回
            var moveEnded = CurMoveEnd();

            var hasCell = ItemMoveHelper.IsCellSuit(nextCell);

            if (moveEnded) EndCurMove();

            if (!hasCell)
            {
                // Nothing suitable lies ahead, so the direction flips and the count is mirrored.
                // With maxStep 4 and initStep 1 it becomes 3, leaving one step before the run
                // ends.
                if (!moveEnded)
                {
                    _moveForward = !_moveForward;
                    _curStep = _maxStep - initStep;
                }
                nextCell = GetNexSuitCell(sourceCell);
            }

            return nextCell;
        }

        public bool NeedAni()
        {
            return true;
        }

        protected virtual Cell GetForwardCell(Cell cell)
        {
            return null;
        }

        protected virtual Cell GetReverseCell(Cell cell)
        {
            return null;
        }

        protected virtual bool IsForwardDirection(Direction direction)
        {
            return true;
        }

        private Cell GetNexDirCell(Cell cell)
        {
            return _moveForward ? GetForwardCell(cell) : GetReverseCell(cell);
        }

        private Cell GetNexSuitCell(Cell cell)
        {
            if (_moveEnded)
                return null;

            do
            {
                var nextCell = GetNexDirCell(cell);
                //这里将当前格子传回去，在下一次去判断当前格子和当前方向，来决定是否要返回，确保返回的格子一定是合适的
                _curStep++;
                // Cells that are not suitable are skipped over but still count as steps.
                if (ItemMoveHelper.IsCellSuit(nextCell))
                    return nextCell;
                cell = nextCell;
            } while (!CurMoveEnd() && cell != null);

            return null;
        }

        private void EndCurMove()
        {
            // Once pins the count at the limit and sets _moveEnded, after which MoveTo returns
            // null.
            if (_loopType == MoveLoopType.Once)
            {
                _curStep = _maxStep;
                _moveEnded = true;
            }
            else
            {
                _moveForward = !_moveForward;
                _curStep = 0;
            }
        }

        private bool CurMoveEnd()
        {
            // A MaxStep of 0 means no limit: a run then ends only where no cell lies ahead, and
            // MoveTo turns the item back.
            return _curStep >= _maxStep && _maxStep != 0;
        }
    }
}
