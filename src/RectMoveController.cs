
/*
 * Moves an item around the border of a square whose side is the item's MaxStep. A step counter
 * selects the current edge. Bind converts the side into the border's cell count and reads loop
 * type and direction. MoveTo asks GetNexSuitCell for the next usable cell, which advances the
 * counter once per probed cell. When a lap ends, EndCurMove either restarts the counter or ends
 * movement for good. Afterwards MoveTo returns null.
 */
namespace IxroLia
{
    //矩形移动控制
    public class RectMoveController : IMoveController
    {
        private int _maxStep;
        private int _curStep;
        private int _stepLen;
        private MoveLoopType _loopType;
        private bool _moveEnded;
        private bool _moveForward;
        private int length;
        private int width;

       
        public void Bind(IMoveItem moveItem)
        {
            _maxStep = moveItem.MaxStep;
            // A side below 2 is raised to 2.
            if (_maxStep < 2)
                _maxStep = 2;
            _stepLen = _maxStep;
            // Border cells are n² - (n-2)². Example: n = 4 gives 16 - 4 = 12 steps, 3 per edge.
            _maxStep = _maxStep * _maxStep - (_maxStep - 2) * (_maxStep - 2);

            _curStep = 0;
            _loopType = moveItem.LoopType;
            _moveForward = IsForwardDirection(moveItem.Direction);
            _moveEnded = false;
        }

        public Cell MoveTo(Item item)
        {
            if (_moveEnded)
            {
                return null;
            }
            int curStep = _curStep;
            Cell curCell = item.curCell;
            Cell nexCell = GetNexSuitCell(curCell);
            // Checked after GetNexSuitCell has advanced the counter, so the step just taken can
            // close the lap.
            bool curMoveEnd = CurMoveEnd();
            bool suit = ItemMoveHelper.IsCellSuit(nexCell);
            if (curMoveEnd)
            {
                EndCurMove();
            }
            // If the first pick is unusable, the search continues from it, consuming further
            // steps.
            if (!suit)
            {
                nexCell = GetNexSuitCell(nexCell);
            }
            return nexCell;
        }

        protected Cell GetForwardCell(Cell cell)
        {
            // With side 4, steps 0 to 2 go right, 3 to 5 down, 6 to 8 left and 9 to 11 up, which
            // traces the square clockwise.
            int maxStep = _stepLen - 1;
            if (_curStep < maxStep)
            {
                return cell.RightCell;
            }
            if (_curStep < 2 * maxStep)
            {
                return cell.BelowCell;
            }
            if (_curStep < 3 * maxStep)
            {
                return cell.LeftCell;
            }
            return cell.UpCell;
        }

        protected Cell GetReverseCell(Cell cell)
        {
            // The reverse order runs down, right, up and left, which traces the square
            // counter-clockwise.
            int maxStep = _stepLen - 1;
            if (_curStep < maxStep)
            {
                return cell.BelowCell;
            }
            if (_curStep < 2 * maxStep)
            {
                return cell.RightCell;
            }
            if (_curStep < 3 * maxStep)
            {
                return cell.UpCell;
            }
            return cell.LeftCell;
        }

        protected bool IsForwardDirection(Direction direction)
        {
            // Only Left selects the reverse path, and every other direction moves forward.
            return (!(direction == Direction.Left));
        }

        private Cell GetNexDirCell(Cell cell)
        {
            return _moveForward ? GetForwardCell(cell) : GetReverseCell(cell);
        }

        private Cell GetNexSuitCell(Cell cell)
        {
            if (_moveEnded)
            {
                return null;
            }

            while (true)
            {
                Cell nexCell = GetNexDirCell(cell);
                // Every probed cell costs a step, even an unusable one, so the counter stays
                // aligned with the square's edges.
                _curStep++;
                if (ItemMoveHelper.IsCellSuit(nexCell))
                {
                    return nexCell;
                }
                if (nexCell != null)
                {
                    cell = nexCell;
                }
                else
                {
                    // A missing neighbour skips a whole edge's worth of steps, stepLen - 1.
                    _curStep += (_stepLen - 1);
                }
                // Stops at the end of the lap or a null cell and returns the last cell reached,
                // which may not be usable.
                if (CurMoveEnd() || cell == null)
                {
                    break;
                }
            }
            return cell;
        }

        private void EndCurMove()
        {
            if (_loopType == MoveLoopType.Once)
            {
                // Once pins the counter at the end and flags the move as ended, so later MoveTo
                // calls return null. Other loop types restart at step 0.
                _curStep = _maxStep;
                _moveEnded = true;
            }
            else
            {
                _curStep = 0;
            }
        }

        private bool CurMoveEnd()
        {
            return _curStep >= _maxStep;
        }

        public bool NeedAni()
        {
            return true;
        }

    }
}
