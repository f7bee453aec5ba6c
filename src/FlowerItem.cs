/*
 * A flower belongs to a group of flowers joined left, right, up or down, and flowers held inside a
 * MonsterItem or ColorMonsterItem count too. A recursive flood fill finds the group and sets each
 * visited flower's neighbour links, which FlowerItemEntity.SetImage uses to show the connecting
 * boards. Each hit unlights a flower once and lowers the level goal. When no flower in the group
 * is lit, every member is destroyed together. The fill runs after all entities load, and again
 * when the item is set into a cell after moveLeft has changed.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    public class FlowerItem : Item
    {
        private FlowerItemEntity billboardEntity;

        /// <summary>
        /// Stays true until the first hit, and the group is destroyed once every member is false.
        /// </summary>
        public bool haslight;

        //四个邻居
        public FlowerItem leftItem;

        public FlowerItem rightItem;
        public FlowerItem upItem;
        public FlowerItem downItem;

        /// <summary>
        /// The connected group found by the last flood fill, including this flower.
        /// </summary>
        public List<FlowerItem> allBillBoardList;

        private bool isEditorCalNeightbor = false;
        /// <summary>
        /// moveLeft at Init, which SetCell uses to tell setup placement apart from later moves.
        /// </summary>
        private int moveCount;

        protected override void Init(ItemData data)
        {
            base.Init(data);
            allBillBoardList = new List<FlowerItem>();
            haslight = true;
            
            isEditorCalNeightbor = false;

            moveCount = LevelManager.Instance.moveLeft;
        }

        public override void SetCell(Cell cell)
        {
            base.SetCell(cell);
            // Placements made before any move is spent skip the fill and leave it to
            // OnAllEntityLoadFinish.
            if (LevelManager.Instance.moveLeft != moveCount)
            {
                ResetLinkNeightborBill();
            }
        }

        private IEnumerator OnEditorDelayCal()
        {
            yield return TaskManager.Instance.GetWaitForSecond(0.35f);
            try
            {
                if (!isEditorCalNeightbor)
                {
                    ResetLinkNeightborBill();
                    foreach (var item in allBillBoardList)
                    {
                        if (item != curCell.curItem)
                            item.ResetLinkNeightborBill();
                    }
                }
            }
            catch
            {
                Logger.LogRed("编辑器延迟问题，不用理会");
            }
        }

        //所有实体加载完后执行一次
        public override void OnAllEntityLoadFinish()
        {
            ResetLinkNeightborBill();
        }

        //计算相邻的邻居
        public void ResetLinkNeightborBill()
        {
            isEditorCalNeightbor = true;
            allBillBoardList.Clear();
            // The fill starts from the item in this flower's own cell and uses that cell's grid
            // coordinates.
            var item = (FlowerItem)curCell.curItem;
            LinkSelfNeightborBill(allBillBoardList, item, item.curCell.X, item.curCell.Y);

            ItemEntity.SetImage();
        }

        public void LinkSelfNeightborBill(List<FlowerItem> billList, FlowerItem mainItem, int X, int Y)
        {
            // The fill is depth-first, and each flower is added only once. A neighbour that is
            // already in the list still gets its link set but is not visited again. Example: for
            // A, B and C in a row starting at A, A adds B, B links back to A and then adds C,
            // giving [A, B, C].
            if (!billList.Contains(mainItem))
            {
                billList.Add(mainItem);
            }

            // The coordinates passed to the next call follow these directions: left is X - 1,
            // right X + 1, up Y + 1 and down Y - 1.
            var leftCell = LevelManager.Instance.GetNeightborCell(X, Y, Direction.Left);
            var rightCell = LevelManager.Instance.GetNeightborCell(X, Y, Direction.Right);
            var upCell = LevelManager.Instance.GetNeightborCell(X, Y, Direction.Up);
            var downCell = LevelManager.Instance.GetNeightborCell(X, Y, Direction.Down);

            FlowerItem niehtItem;
            if (GetBillboardItem(leftCell, out niehtItem))
            {
                mainItem.leftItem = niehtItem;
                if (!billList.Contains(mainItem.leftItem))
                {
                    LinkSelfNeightborBill(billList, mainItem.leftItem, X - 1, Y);
                }
            }

            if (GetBillboardItem(rightCell, out niehtItem))
            {
                mainItem.rightItem = niehtItem;
                if (!billList.Contains(mainItem.rightItem))
                {
                    LinkSelfNeightborBill(billList, mainItem.rightItem, X + 1, Y);
                }
            }

            if (GetBillboardItem(upCell, out niehtItem))
            {
                mainItem.upItem = niehtItem;
                if (!billList.Contains(mainItem.upItem))
                {
                    LinkSelfNeightborBill(billList, mainItem.upItem, X, Y + 1);
                }
            }

            if (GetBillboardItem(downCell, out niehtItem))
            {
                mainItem.downItem = niehtItem;
                if (!billList.Contains(mainItem.downItem))
                {
                    LinkSelfNeightborBill(billList, mainItem.downItem, X, Y - 1);
                }
            }
        }

        private bool GetBillboardItem(Cell cell, out FlowerItem findItem)
        {
            findItem = null;
            // A missing, non-existent or empty cell ends the fill in that direction.
            if (cell == null || !cell.Exists || !cell.HasItem)
                return false;
            if (cell.curItem is FlowerItem)
            {
                findItem = (FlowerItem)cell.curItem;
                return true;
            }
            else if (cell.curItem is MonsterItem || cell.curItem is ColorMonsterItem)
            {
                // A monster covering a flower still joins the group through its inner item. A
                // monster with anything else inside does not.
                if (cell.curItem.InnerItem is FlowerItem)
                {
                    findItem = (FlowerItem)cell.curItem.InnerItem;
                    return true;
                }
                return false;
            }
            return false;
        }

        public override ItemType GetItemType()
        {
            return ItemType.Flower;
        }

        public override bool HasScore()
        {
            return true;
        }

        public override bool InBubble()
        {
            return false;
        }

        public override void ShowBiliBiliAnim()
        {
            //不参与互动特效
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
            // Always returns false, because destruction comes only from TryCarckThis destroying
            // the whole group.
            TryCarckThis();
            return false;
        }
        
        public override bool CanEffectByNeighber(MatchType sourceType)
        {
            //向周围扩散爆炸  可一直变异
            return true;
        }

        public void TryCarckThis()
        {
            // A flower that is already unlit skips the effect and the goal decrease, but it still
            // checks the group below.
            if (haslight)
            {
                haslight = false;
                //隐藏
                ItemEntity.SetNoLight();
                var effectEntity = EffectManager.Instance.ShowEffect(GameEffectType.FlowerFall, curCell);
                effectEntity.PlayOnce();
                SoundManager.Instance.PlayAudioAccos(SoundType.Game_Bushex_Remove);
                //目标消除减少
                if (LevelManager.Instance.CanBeCollected((int)GetItemType()))
                {
                    LevelManager.Instance.DecreaseGoal((int)GetItemType());
                }
            }

            //有一个亮就不爆炸了
            var val = allBillBoardList.Find((item) => { return item.haslight; });
            // Find returns null when no member is lit. An empty list, before the first fill, also
            // gives null, but then the loop destroys nothing.
            if (val == null)
            {
                foreach (var item in allBillBoardList)
                {
                    SoundManager.Instance.PlayAudioAccos(SoundType.Game_Bushex_Expoled);
                    var effectEntity = EffectManager.Instance.ShowEffect(GameEffectType.FlowerDestory, item.curCell);
                    effectEntity.PlayOnce();
                    // This flower is in its own list, so it is destroyed here along with the
                    // others.
                    item.DefaultDestory();
                }
            }
        }
        
        protected override void BeforeDestory()
        {
            // Counts the destroyed flower in levelTaskItems under the Flower type index before the
            // base teardown runs.
            LevelManager.Instance.levelTaskItems[(int)GetItemType()] = LevelManager.Instance.levelTaskItems[(int)GetItemType()] + 1;
            base.BeforeDestory();
        }
        
        private FlowerItemEntity ItemEntity
        {
            get
            {
                // The entity is looked up on first use and then cached.
                if (billboardEntity == null)
                {
                    billboardEntity = LevelEntityManager.Instance.GetItemEntity(this) as FlowerItemEntity;
                }
                return billboardEntity;
            }
        }
    }
}
