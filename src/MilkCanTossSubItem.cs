/*
 * A fake item that fills one of the three extra cells of a MilkCanTossItem. It reports the
 * master's item type, goal type and score, while its real type stays FakeCanToss. It forwards
 * hits, bombs, super-magic explosions, the explosion start, the wrong-move animation and bubble
 * checks to the master, so all four cells act as one item.
 */
using UnityEngine;

namespace IxroLia
{
    public class MilkCanTossSubItem : Item
    {
        public bool IsBottomRight;
        public MilkCanTossItem MasterTossItem;


        /// <summary>
        /// Reports the master's type so that matching and goals treat this cell like the master.
        /// </summary>
        public override ItemType GetItemType()
        {
            return MasterTossItem.GetItemType();
        }

        public override ItemType GetRealItemType()
        {
            return ItemType.FakeCanToss;
        }

        public override ItemType GetGoalItemType()
        {
            return MasterTossItem.GetGoalItemType();
        }

        public override int Score()
        {
            return MasterTossItem.Score();
        }

        public override bool CanEXByMagic()
        {
            return true;
        }

        public override bool Touchable()
        {
            return true;
        }

        public override bool CanExBySupperMagic()
        {
            return true;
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
            return true;
        }


        //Trigger entity animation
        public override void ShowBiliBiliAnim()
        {
            MasterTossItem.ShowBiliBiliAnim();
        }

        /// <summary>
        /// The master handles the hit, so a hit on any proxy removes one can from the shared count.
        /// </summary>
        public override bool TryExplode()
        {
            return MasterTossItem.ExplodeBy(this);
        }

        public override bool CanShadowDrop()
        {
            return true;
        }

        public override void StartEx()
        {
            MasterTossItem.StartEx();
        }

        public override bool InBubble()
        {
            return MasterTossItem.InBubble();
        }

        /// <summary>
        /// A null cell is ignored and leaves the proxy unbound.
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
            /// 超级魔力鸟和超级魔力猫以及全屏百搭
            /// </summary>
        public override void ExplodeBySuperMagicItem()
        {
            MasterTossItem.ExplodeBySuperMagicItem();
        }

        public void OnBombExplode()
        {
            MasterTossItem.OnBombExplode();
        }

        public void TryBombExplode()
        {
            MasterTossItem.TryBombExplode();
        }

        /// <summary>
        /// Only the bottom-right proxy reports an entity; the other two only occupy cells.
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
