/*
 * Collects the cells of one tap match and derives its result. Init clears the state and records
 * the clicked cell and its match type; the caller then fills allCells and calls Summarize.
 * Summarize adds up the score, sets the size and the explode and special flags, and chooses a
 * special item to create based on the match size and the Bag's Level count. It also names a combo
 * when two or more special items are in the group.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
    public class CellMatch
    {
        public Cell clickedCell;
        /// <summary>
        /// Starts with a capacity of 10 and is emptied by Clear, so the list is reused from one
        /// match to the next.
        /// </summary>
        public List<Cell> allCells = new List<Cell>(10);
        public int size;
        public bool hasSpecialItem;
        public bool canExplode;
        public int score;
        public bool hasCombo;
        public ItemType comboType;
        public ItemType specialItemType;
        public MatchType matchType = MatchType.None;

        public void Clear()
        {
            allCells.Clear();
            hasCombo = false;
            hasSpecialItem = false;
            canExplode = false;
            clickedCell = null;
            comboType = ItemType.None;
            matchType = MatchType.None;
            score = 0;
            size = 0;
            specialItemType = ItemType.None;
        }

        /// <summary>
        /// Score is added to and never set to zero here, so it is correct only after a Clear
        /// (through Init) followed by a single Summarize call.
        /// </summary>
        public void Summarize()
        {
            short rocketCount = 0;
            short bombCount = 0;
            short discoCount = 0;
            int count = allCells.Count;
            for (int i = 0, l = count; i < l; i++)
            {
                Cell cell = allCells[i];
                if (cell.HasItem)
                {
                    Item item = cell.curItem;
                    score += item.Score();
                    switch (item.GetItemType())
                    {
                        case ItemType.Rocket: rocketCount++; break;
                        case ItemType.Bomb: bombCount++; break;
                        case ItemType.MagicBall: discoCount++; break;
                        default: break;
                    }
                }
            }

            size = allCells.Count;
            // Any group of 2 or more can explode; the special flag needs at least 5 cells, so a
            // 4-cell group gets specialItemType Rocket at Level 2+ but keeps hasSpecialItem false.
            hasSpecialItem = allCells.Count >= 5;
            canExplode = allCells.Count >= 2;
            // Special items unlock by tier: below Level 2 none, at 2 only rockets, at 3 bombs for
            // sizes 7 and up, at 4 magic balls for sizes 9 and up.
            var level = Bag.Inst.GetItemCount(EItemType.Level);
            if (size > 3 && size < 7)
            {
                //3个以上，6以下
                if (level < 2)
                {
                    hasSpecialItem = false;
                }
                else
                {
                    specialItemType = ItemType.Rocket;
                }
            }
            if (size >= 7 && size < 9)
            {
                if (level < 2)
                {
                    hasSpecialItem = false;
                }
                else
                {
                    if (level < 3)
                    {
                        specialItemType = ItemType.Rocket;
                    }
                    else
                    {
                        specialItemType = ItemType.Bomb;
                    }
                }
            }
            if (size >= 9)
            {
                if (level < 2)
                {
                    hasSpecialItem = false;
                }
                else
                {
                    if (level < 3)
                    {
                        specialItemType = ItemType.Rocket;
                    }
                    else
                    {
                        if (level < 4)
                        {
                            specialItemType = ItemType.Bomb;
                        }
                        else
                        {
                            specialItemType = ItemType.MagicBall;
                        }
                    }
                }
            }
            // A combo needs at least two special items among the cells that have items. The disco
            // cases are checked first, then bomb and rocket pairs, so the first matching branch
            // decides the type.
            hasCombo = rocketCount + bombCount + discoCount > 1;
            if (discoCount > 1)
            {
                this.comboType = ItemType.DoubleDiscoBall;
            }
            else if (discoCount == 1)
            {
                if (bombCount > 0)
                {
                    this.comboType = ItemType.DiscoBallAndBomb;
                    // With discoCount 1 the loop has already found a MagicBall cell, so
                    // GetFirstDiscoBall finds that item and the combo takes its match type.
                    this.matchType = GetFirstDiscoBall().GetMatchType();
                }
                else if (rocketCount > 0)
                {
                    this.comboType = ItemType.DiscoBallAndRocket;
                    this.matchType = GetFirstDiscoBall().GetMatchType();
                }
            }
            else if (bombCount > 1)
            {
                this.comboType = ItemType.DoubleBomb;
            }
            else if (bombCount == 1 && rocketCount > 0)
            {
                this.comboType = ItemType.RocketAndBomb;
            }
            else if (rocketCount > 1)
            {
                this.comboType = ItemType.DoubleRocket;
            }
        }

        /// <summary>
        /// Returns the first cell item of type MagicBall, cast to DisBallItem, or null if there is
        /// none.
        /// </summary>
        public DisBallItem GetFirstDiscoBall()
        {
            for (int i = 0, l = allCells.Count; i < l; i++)
            {
                Cell c = allCells[i];
                if (c.HasItem && c.curItem.GetItemType() == ItemType.MagicBall)
                {
                    return (DisBallItem)c.curItem;
                }
            }
            return null;
        }

        /// <summary>
        /// Clears all results before recording the new clicked cell; a magic item gets
        /// MatchType.None even though it reports its own type.
        /// </summary>
        public void Init(Cell cell)
        {
            Clear();
            clickedCell = cell;
            if (clickedCell.HasItem)
            {
                Item item = clickedCell.curItem;
                matchType = item.GetMatchType();
                if (item.IsMagicItem())
                {
                    matchType = MatchType.None;
                }
            }
        }

        /// <summary>
        /// Linear search through allCells.
        /// </summary>
        public bool Contains(Cell cell)
        {
            return allCells.Contains(cell);
        }
    }
}
