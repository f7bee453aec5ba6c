/*
 * Stands in for one of the three extra cells of a ColoredSodaItem. It occupies its cell and passes
 * almost every query and action to MasterSodaItem, so a hit on any cell of the crate acts on the
 * single master. It answers locally only where the parts must differ: it never falls or casts a
 * shadow, it reports the fake doll type as its real type, it counts as a fake item, and it has an
 * entity only when it is the bottom-right part.
 */
using UnityEngine;

namespace IxroLia
{
    public class ColoredSodaSubItem : Item
    {
        /// <summary>
        /// 是否是右下角的位置，对应title中的子物体TitleSodaPar01
        /// </summary>
        public bool IsBottomRight;
        
        /// <summary>
        /// 大Item
        /// </summary>
        public ColoredSodaItem MasterSodaItem;

        public ColoredSodaSubItem() : base()
        {
        }

        /// <summary>
        /// Setting the explode reason writes it to the master instead of to this part.
        /// </summary>
        public override EXReason BeExBy
        {
            set
            {
                MasterSodaItem.BeExBy = value;
            }
        }

        public override void RecordSpecialItemExInfo(SpecialItem specialItem, Direction comingFrom)
        {
            MasterSodaItem.RecordSpecialItemExInfo(specialItem, comingFrom);
        }

        public override ItemType GetItemType()
        {
            return MasterSodaItem.GetItemType();
        }
        public override ItemType GetRealItemType()
        {
            return ItemType.FakeSingleColorDoll;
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

        public override bool IsMagicEffectable()
        {
            return MasterSodaItem.IsMagicEffectable();
        }

        public override bool Touchable()
        {
            return MasterSodaItem.Touchable();
        }

        public override bool CanExBySupperMagic()
        {
            return MasterSodaItem.CanExBySupperMagic();
        }

        public override bool HasScore()
        {
            return MasterSodaItem.HasScore();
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

        public override void ExplodeBySuperMagicItem()
        {
            MasterSodaItem.ExplodeBySuperMagicItem();
        }

        /// <summary>
        /// Forwarding the hit lets the master's per-frame check merge hits that reach several parts
        /// in one frame.
        /// </summary>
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
        /// A null cell is ignored; otherwise the part records the cell and places itself in it, so
        /// that cell reports this part as its item.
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
        /// Only the bottom-right part has an entity, which the master destroys together with
        /// itself.
        /// </summary>
        public override bool hasEntity()
        {
            if (IsBottomRight)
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
