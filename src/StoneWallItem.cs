/*
 * A stone wall block with five layers that an ordinary explosion never removes. Each hit lowers
 * this block's count and label, and when it reaches zero every block in its connected group is
 * destroyed together. The group is found by a recursive four-way flood fill over neighbouring wall
 * blocks, including walls held inside monster items, and is stored on the block that started the
 * search. Linking runs when all entities finish loading, and again on SetCell once the moves left
 * differ from the value at creation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    public class StoneWallItem : Item
    {
        StoneWallItemEntity stoneWallEntity;
        /// <summary>
        /// Hits left on this block. The group is destroyed when this block's count reaches zero,
        /// not when a group total does.
        /// </summary>
        public int layerCount;
        /// <summary>
        /// Neighbour links set by LinkSelfNeight. They are assigned only when a wall is found and
        /// are never cleared.
        /// </summary>
        public StoneWallItem leftItem = null;
        public StoneWallItem rightItem = null;
        public StoneWallItem upItem = null;
        public StoneWallItem downItem = null;
        /// <summary>
        /// Connected group filled by ResetLinkNeightborBill on this block. TryCarckThis destroys
        /// every entry.
        /// </summary>
        public List<StoneWallItem> allStoneWallList;
        bool isEditorCalNeightbor;

        private int moveCount;//只有当前步数大于了一开始时才刷新墙的顺序
        protected override void Init(ItemData data)
        {
            base.Init(data);
            allStoneWallList = new List<StoneWallItem>();
            layerCount = 5;
            isEditorCalNeightbor = false;
            // Moves left at creation, compared in SetCell so that placements before any move skip
            // relinking.
            moveCount = LevelManager.Instance.moveLeft;
        }

        public override void SetCell(Cell cell)
        {
            base.SetCell(cell);
            if (LevelManager.Instance.moveLeft != moveCount)
            {
                ResetLinkNeightborBill();
            }
        }
        IEnumerator OnEditorDelayCal()
        {
            //编辑器环境下，资源加载后正好在动荡的瞬间，因此要延迟等一下组装墙
            yield return TaskManager.Instance.GetWaitForSecond(0.35f);
            try
            {
                if (!isEditorCalNeightbor)
                {
                    //先重置自己，从右上角重置
                    ResetLinkNeightborBill();
                    //最后重置其他所有部分
                    foreach (var otherWall in allStoneWallList)
                    {
                        if (otherWall == curCell.curItem)
                        {
                            continue;
                        }
                        otherWall.ResetLinkNeightborBill();
                    }
                }

            }
            catch
            {
                Logger.LogRed("编辑器延迟问题，不用理会");
            }

        }
        public override void OnAllEntityLoadFinish()
        {
            ResetLinkNeightborBill();
        }

        //ONLOADEND之后才计算相邻关系
        public void ResetLinkNeightborBill()
        {
            isEditorCalNeightbor = true;
            // Cleared and refilled each time, so the group reflects the board at the moment of
            // this call.
            allStoneWallList.Clear();
            // The search starts from whatever occupies this cell, which is this block unless the
            // cell holds something else. The cast requires that occupant to be a StoneWallItem.
            StoneWallItem mainItem = (StoneWallItem)curCell.curItem;
            LinkSelfNeight(allStoneWallList, mainItem, mainItem.curCell.X, mainItem.curCell.Y);
            // 设置
            ItemEntity.SetImage();
        }

        /// <summary>
        /// Depth-first flood fill. The Contains checks stop revisits, so each connected wall is
        /// added once. Coordinates step by one per direction: for example, from (3, 4) the right
        /// neighbour is searched at (4, 4) and the one above at (3, 5).
        /// </summary>
        public void LinkSelfNeight(List<StoneWallItem> wallList, StoneWallItem mainItem, int X, int Y)
        {
            //记录搜索过的物块
            if (!wallList.Contains(mainItem))
            {
                wallList.Add(mainItem);
            }

            Cell leftCell = LevelManager.Instance.GetNeightborCell(X, Y, Direction.Left);
            Cell rightCell = LevelManager.Instance.GetNeightborCell(X, Y, Direction.Right);
            Cell upCell = LevelManager.Instance.GetNeightborCell(X, Y, Direction.Up);
            Cell downCell = LevelManager.Instance.GetNeightborCell(X, Y, Direction.Down);

            StoneWallItem findItem;
            if (GetBillboardItem(leftCell, out findItem))
            {
                mainItem.leftItem = findItem;
                if (!wallList.Contains(mainItem.leftItem))
                {
                    LinkSelfNeight(wallList, mainItem.leftItem, X - 1, Y);
                }

            }

            if (GetBillboardItem(rightCell, out findItem))
            {
                mainItem.rightItem = findItem;

                if (!wallList.Contains(mainItem.rightItem))
                {
                    LinkSelfNeight(wallList, mainItem.rightItem, X + 1, Y);
                }

            }


            if (GetBillboardItem(upCell, out findItem))
            {
                mainItem.upItem = findItem;

                if (!wallList.Contains(mainItem.upItem))
                {
                    LinkSelfNeight(wallList, mainItem.upItem, X, Y + 1);
                }

            }


            if (GetBillboardItem(downCell, out findItem))
            {
                mainItem.downItem = findItem;

                if (!wallList.Contains(mainItem.downItem))
                {
                    LinkSelfNeight(wallList, mainItem.downItem, X, Y - 1);
                }
            }

        }

        private bool GetBillboardItem(Cell cell, out StoneWallItem findItem)
        {
            findItem = null;
            // Missing, non-existing or empty cells end the search in that direction.
            if (cell == null || !cell.Exists || !cell.HasItem)
            {
                return false;
            }
            if (cell.curItem is StoneWallItem)
            {
                findItem = (StoneWallItem)cell.curItem;
                return true;
            }

            // A wall covered by a monster still counts as part of the group through the monster's
            // inner item.
            if (cell.curItem is MonsterItem || cell.curItem is ColorMonsterItem)
            {
                if (cell.curItem.InnerItem is StoneWallItem)
                {
                    findItem = (StoneWallItem)cell.curItem.InnerItem;
                    return true;
                }
                return false;
            }

            return false;
        }

        public override bool HasScore()
        {
            return true;
        }

        public override bool Touchable()
        {
            return false;
        }

        public override bool InBubble()
        {
            return false;
        }
        public override void ShowBiliBiliAnim()
        {

        }
        public override ItemType GetItemType()
        {
            return ItemType.Stone;
        }

        public override bool CanFall()
        {
            return false;
        }
        public override bool CanShadowDrop()
        {
            return true;
        }
        public override bool TryExplode()
        {
            // Always returns false. The block is never removed through the normal explode path;
            // TryCarckThis removes it instead.
            TryCarckThis();
            return false;
        }
        public override bool CanEffectByNeighber(MatchType sourceType)
        {
            return true;
        }
        public void TryCarckThis()
        {
            // Five hits take the count from 5 to 0, updating the label each time. Any hit at or
            // below 0 skips the decrement and runs the group destruction.
            if (layerCount > 0)
            {
                layerCount--;
                ItemEntity.SetLayer(layerCount);
            }
            if (layerCount <= 0)
            {
                foreach (var wallItem in allStoneWallList)
                {
                    // Each block in the group gets its own break effect at its cell before being
                    // destroyed.
                    EffectEntity entity = EffectManager.Instance.ShowEffect(GameEffectType.FlowerDestory, wallItem.curCell);
                    entity.PlayOnce();
                    wallItem.DefaultDestory();
                }
            }
        }

        protected override void BeforeDestory()
        {
	        // The goal decreases only while the stone type is still a collectable goal, but the
	        // task counter is raised for every destroyed block.
	        if (LevelManager.Instance.CanBeCollected((int) GetItemType()))
	        {
		        LevelManager.Instance.DecreaseGoal((int) GetItemType());
	        }
            LevelManager.Instance.levelTaskItems[(int) GetItemType()]++;
            base.BeforeDestory();
        }

        private StoneWallItemEntity ItemEntity
        {
            get
            {
                if (stoneWallEntity == null)
                {
                    stoneWallEntity = LevelEntityManager.Instance.GetItemEntity(this) as StoneWallItemEntity;
                }
                return stoneWallEntity;
            }
        }
    }
}
