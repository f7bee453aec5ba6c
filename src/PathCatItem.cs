/*
 * Moves a board item step by step along a predefined path of cells instead of letting it fall, and
 * finishes it when it reaches the path's last cell. After all entities load, OnAllEntityLoadFinish
 * locates the path in SceneData.Instance.paths that contains the item's cell and records the
 * item's position in it. Update then advances one cell whenever the next cell holds no item. It
 * holds a FallManager fall block until the entity's move callback OnMoveEnd releases it. At the
 * final cell, OnMoveEnd reports the goal and starts PlayDuckRescue, which waits and then explodes
 * the cell.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace IxroLia
{
    public class PathCatItem : Item
    {

        /// <summary>
        /// The path is the list returned by the scene data rather than a new list. curPathIndex is
        /// the position of the current cell in it, and curPathCount is its cached length.
        /// </summary>
        private List<int> curPath = null;
        private int curPathIndex = 0;
        private int curPathCount = 0;
        private Cell nextCell = null;

        private PathCatItemEntity pathcatItemEntity = null;
        private Cell _moveToCell = null;

        /// <summary>
        /// Static fields shared by every instance, used to stagger rescue animations that start
        /// close together.
        /// </summary>
        static int _delayerCount = 0;
        static float _lastActionTime = 0f;

        private bool _inExplodeState = false;

        bool _statIncreased = false;

        /// <summary>
        /// Clears the path and movement state so a re-initialised item has no path until
        /// OnAllEntityLoadFinish runs again.
        /// </summary>
        protected override void Init(ItemData data)
        {
            base.Init(data);
            _statIncreased = false;
            _inExplodeState = false;
            _state = 0;
            curPath = null;
            curPathIndex = 0;
            curPathCount = 0;
            nextCell = null;
            _moveToCell = null;
        }

        protected override void BeforeDestory()
        {
            pathcatItemEntity = null;
            base.BeforeDestory();
        }

        public override bool CanEXByMagic()
        {
            return false;
        }

        public override bool Touchable()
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

        public override bool CanCollect()
        {
            return true;
        }

        public override bool CanFall()
        {
            return false;
        }

        /// <summary>
        /// The first path that contains the current cell index wins. If no path matches, curPath
        /// stays null and nextCell stays null.
        /// </summary>
        public override void OnAllEntityLoadFinish()
        {
            XData xd = SceneData.Instance.paths;
            if (XDataTools.IsEmpty(xd))
            {
                return;
            }

            int TotalPathCount = xd.DataCount;
            for (int i = 0; i < TotalPathCount; i++)
            {
                bool foundCell = false;
                List<int> list = xd.GetIntList(i);
                int listCount = list.Count;
                for (int j = 0; j < listCount; j++)
                {
                    int index = list[j];
                    if (index == curCell.Index)
                    {
                        foundCell = true;
                        curPath = list;
                        curPathIndex = j;
                        curPathCount = list.Count;
                        GetNextCell();
                        break;
                    }
                }
                if (foundCell)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// At the last position nextCell is left null. For example, with a path of 4 and
        /// curPathIndex 3, nextPathIndex is 4, which is not below 4, so nothing is looked up.
        /// </summary>
        private void GetNextCell()
        {
            nextCell = null;
            int nextPathIndex = curPathIndex + 1;
            if (nextPathIndex < curPathCount)
            {
                int nextIndex = curPath[nextPathIndex];
                nextCell = LevelEntityManager.Instance.GetCellEntityByIndex(nextIndex).curCell;
            }
        }

        PathCatItemEntity ItemEntity
        {
            get
            {
                if (pathcatItemEntity == null)
                {
                    pathcatItemEntity = LevelEntityManager.Instance.GetItemEntity(this) as PathCatItemEntity;
                }
                return pathcatItemEntity;
            }
        }

        public override void OnDropEnded()
        {
            base.OnDropEnded();
            ItemEntity.SquashItemAfterFall();
        }

        /// <summary>
        /// A call within 0.1 s of the previous one gets the next count, and each call refreshes the
        /// timestamp. For example, three calls in the same moment return 0, 1 and 2, giving waits
        /// of 0.41, 0.51 and 0.61 s.
        /// </summary>
        static int GetDelayerCount()
        {
            float currTime = Time.time;
            if (currTime - _lastActionTime > 0.1f)
            {
                _delayerCount = 0;
                _lastActionTime = currTime;
                return _delayerCount;
            }
            else
            {
                _delayerCount += 1;
                _lastActionTime = currTime;
                return _delayerCount;
            }
        }

        private IEnumerator PlayDuckRescue()
        {
			//蹲得比较久吃完来一次一起扣减，这个动画蹲完才会扣减
			//所以在这里不再去扣减分值
            SoundManager.Instance.PlayAudioAccos(SoundType.Game_SmallCat_Fall);
            ItemEntity.SquashItemForRescue();
            yield return TaskManager.Instance.GetWaitForSecond(0.41f + 0.1f * GetDelayerCount());
            if (_statIncreased)
            {
                FallManager.Instance.DecreaseStatAnimtion();
                _statIncreased = false;
            }
            if (curCell != null)
            {
                LevelManager.Instance.ExplodeCell(curCell);
            }
        }

        private void UpdateSortingOrderAfterFall()
        {
        }

        public override AnimType GetShouJiType()
        {
            return AnimType.CollectRat;
        }

        /// <summary>
        /// Releases the fall block taken in Update, then moves the item's registration from the old
        /// cell to the destination.
        /// </summary>
        private void OnMoveEnd()
        {
            _state = 0;
            FallManager.Instance.DecreaseFallBlock();
            LevelCell();
            SetCell(_moveToCell);
            curCell.SetItem(this);
            if (curPathIndex == (curPathCount - 1))
            {
                //到达路径终点直接扣减
                LevelManager.Instance.PreCheckDecreaseGoal(59);
                _inExplodeState = true;
                if (!_statIncreased)
                {
                    _statIncreased = true;
                }
                TaskManager.Instance.CreateTask(PlayDuckRescue());
            }
        }

        private int _state = 0;

        /// <summary>
        /// While a move is running, _state is 1, which stops further steps. curPathIndex is raised
        /// before GetNextCell, so the lookup targets the cell after the destination.
        /// </summary>
        public void Update()
        {
            if (_inExplodeState)
                return;

            if (_state != 0)
                return;

            if (!CellTools.HasItem(nextCell))
            {
                _state = 1;
                curPathIndex++;
                FallManager.Instance.IncreaseFallBlock();
                _moveToCell = nextCell;
                ItemEntity.MoveToCell(nextCell, OnMoveEnd);
                GetNextCell();
            }
        }

        public override bool CanCastShadow()
        {
            return true;
        }

        /// <summary>
        /// Only a bubble on the cell is removed; the item itself is left in place.
        /// </summary>
        public override void ExplodeBySuperMagicItem()
        {
            if (curCell.hasBubble)
            {
                curCell.RemoveBubble();
            }
        }
    }
}
