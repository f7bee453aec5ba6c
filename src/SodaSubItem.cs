/*
 * A placeholder that fills one of a SodaItem's three extra cells and passes nearly every hit and
 * query on to MasterSodaItem, so all four cells behave as one item. It reports FakeSoda as its
 * real type, marks itself fake, cannot fall or cast a shadow, and only the bottom-right
 * placeholder reports an entity.
 */
using UnityEngine;

namespace IxroLia
{
    public class SodaSubItem : Item
    {
        public bool IsBottomRight;
        public SodaItem MasterSodaItem;

        public override EXReason BeExBy 
        { 
            set
            {
                // Forwarding lets the master's 0.2 s ignore window merge hits that land on several
                // of its cells at once.
                MasterSodaItem.BeExBy = value;
            }
        }

        public override void RecordSpecialItemExInfo(SpecialItem specialItem, Direction comingFrom)
        {
            MasterSodaItem.RecordSpecialItemExInfo(specialItem,comingFrom);
        }

        public override ItemType GetItemType()
        {
            return MasterSodaItem.GetItemType();
        }

        public override ItemType GetRealItemType()
        {
            return ItemType.FakeSoda;
        }

        public override ItemType GetGoalItemType()
        {
            return MasterSodaItem.GetGoalItemType();
        }

        public override int Score()
        {
            return MasterSodaItem.Score();
        }

        public override bool CanEXByMagic()
        {
            return MasterSodaItem.CanEXByMagic();
        }

        public override bool Touchable()
        {
            return true;
        }

        public override bool CanExBySupperMagic()
        {
            return true;
        }

        public override void ExplodeBySuperMagicItem()
        {
            MasterSodaItem.ExplodeBySuperMagicItem();
        }

        public override bool HasScore()
        {
            return true;
        }

        public override bool CanFall()
        {
            return false;
        }

        public override bool CanCastShadow()
        {
            return false;
        }

        public override bool CanEffectByNeighber(MatchType sourceType)
        {
            return MasterSodaItem.CanEffectByNeighber(sourceType);
        }

        public override void ShowBiliBiliAnim()
        {
            MasterSodaItem.ShowBiliBiliAnim();
        }

        public override bool TryExplode()
        {
            return MasterSodaItem.TryExplode();
        }

        public override void StartEx()
        {
            MasterSodaItem.StartEx();
        }

        public override bool InBubble()
        {
            return MasterSodaItem.InBubble();
        }

        /// <summary>
        /// A null cell is ignored and leaves curCell unchanged; otherwise the placeholder becomes
        /// the cell's item.
        /// </summary>
        public void BindCell(Cell cell)
        {
            if (cell != null)
            {
                curCell = cell;
                cell.SetItem(this);
            }
        }

        /// <summary>
        /// Only the bottom-right placeholder reports an entity; SodaItem also destroys only that
        /// one.
        /// </summary>
        public override bool hasEntity()
        {
            if(IsBottomRight)
            {
                return true;
            }
            return false;
        }

        public override bool IsFakeItem()
        {
            return true;
        }
    }
}
