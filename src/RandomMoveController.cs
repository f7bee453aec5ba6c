/*
 * Sends an item to a random other cell. Each MoveTo counts one step and picks uniformly among
 * existing cells that ItemMoveHelper accepts, excluding the item's current cell. After MaxStep
 * steps the move ends and later calls return null; a MaxStep of 0 never ends. Bind resets the step
 * count and the ended flag.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia {
    public class RandomMoveController : IMoveController {
        private readonly List<Cell> suitCellList = new List<Cell>();

        private int _maxStep;
        private int _curStep;
        private bool _moveEnded;

        public void Bind(IMoveItem moveItem) {
            _maxStep = moveItem.MaxStep;
            _curStep = 0;
            _moveEnded = false;
        }

        /// <summary>
        /// 是或有移动位置
        /// </summary>
        public Cell MoveTo(Item item) {
            if (_moveEnded) {
                return null;
            }
            var curCell = item.curCell;
            var targetCell = GetNexSuitCell(curCell);
            // The end check runs after the pick, so the last step still returns a target. For
            // example, with MaxStep 2 the second call returns a cell and the third returns null.
            var ended  = CurMoveEnd();
            if (ended) {
                EndCurMove();
            }
            return targetCell;
        }

        /// <summary>
        /// 找下一个合适的格子
        /// </summary>
        Cell GetNexSuitCell(Cell cell) {
            if (_moveEnded) {
                return null;
            }

            _curStep++;
            suitCellList.Clear();

            var cells = LevelManager.Instance.ExistCells;
            int count = cells.Count;
            for (int i = 0; i < count; i++) {
                var temp = cells[i];
                if (temp != cell && ItemMoveHelper.IsCellSuit(temp)) {
                    suitCellList.Add(temp);
                }
            }

            count = suitCellList.Count;
            // With no suitable cell the result is null, but the step was already counted.
            if (count == 0) {
                return null;
            }
            return suitCellList[Random.Range(0, count)];
        }

        private void EndCurMove() {
            _moveEnded = true;
        }

        private bool CurMoveEnd() {
            return _curStep >= _maxStep && _maxStep != 0;
        }

        public bool NeedAni() {
            return true;
        }
    }
}
