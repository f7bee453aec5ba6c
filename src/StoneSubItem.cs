/*
 * Stands in for one of the three extra cells of a large stone item. It occupies a grid cell so
 * that touches, blasts and collection requests there reach the item, but it forwards most queries
 * and actions to MasterPinataItem. Its real type reports as a fake piece, while its visible type,
 * goal type and score come from the master. Only the bottom-right sub-item reports an entity.
 */
namespace IxroLia
{
    public class StoneSubItem : Item
    {
        public StoneItem MasterPinataItem;
        /// <summary>
        /// Set only on the sub-item to the right of the master. It decides hasEntity, and it marks
        /// the one sub-item the master destroys.
        /// </summary>
        public bool IsBottomRight;
        public override ItemType GetItemType()
        {
            return MasterPinataItem.GetItemType();
        }

        /// <summary>
        /// Unlike GetItemType, which mirrors the master, this exposes the sub-item's own fake type.
        /// </summary>
        public override ItemType GetRealItemType()
        {
            return ItemType.FakePinata;
        }

        public override ItemType GetGoalItemType()
        {
            return MasterPinataItem.GetGoalItemType();
        }

        public override int Score()
        {
            return MasterPinataItem.Score();
        }

        public override bool Touchable()
        {
            return true;
        }

        public override bool CanExBySupperMagic()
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

        public override void ShowBiliBiliAnim()
        {
            MasterPinataItem.ShowBiliBiliAnim();
        }

        public override void RecordSpecialItemExInfo(SpecialItem specialItem, Direction comingFrom)
        {
            // A missing direction is filled in from this cell's position relative to the master's
            // cell before forwarding.
            if (comingFrom == Direction.None && curCell != null)
            {
                comingFrom = GetDirection(curCell, MasterPinataItem.curCell);
            }
            MasterPinataItem.RecordSpecialItemExInfo(specialItem, comingFrom);
        }
        public override EXReason BeExBy
        {
            set
            {
                MasterPinataItem.BeExBy = value;
            }
        }
        /// <summary>
        /// Maps the offset cur minus to onto a Direction. For the three sub-cells relative to the
        /// master: top-left (0, 1) gives LeftUp, top-right (1, 1) gives Left, and bottom-right (1,
        /// 0) gives RightUp. Null cells or equal positions give None.
        /// </summary>
        public Direction GetDirection(Cell cur, Cell to)//获取两个cell之间的相对方向
        {
            if (cur == null || to == null)
            {
                return Direction.None;
            }
            int X = cur.X - to.X;
            int Y = cur.Y - to.Y;
            if (X == 0 && Y == 0)
            {
                return Direction.None;
            }
            if (X == 0)
            {
                return Y <= 0 ? Direction.LeftDown : Direction.LeftUp;
            }
            else if (Y == 0)
            {
                return X <= 0 ? Direction.RightDown : Direction.RightUp;

            }
            else
            {
                if (X > 0)
                {
                    return Y <= 0 ? Direction.Down : Direction.Left;
                }
                else
                {
                    return Y <= 0 ? Direction.Right : Direction.Up;
                }
            }
        }
        public override bool TryExplode()
        {
            return MasterPinataItem.TryExplode();
        }

        public override AnimType GetShouJiType()
        {
            return MasterPinataItem.GetShouJiType();
        }

        public override void TryCollect(bool destory = true)
        {
            //小物块不能被单独收集，需要由整个Item来处理
            MasterPinataItem.TryCollect(destory);
        }
        public override bool CanCollect()
        {
            return MasterPinataItem.CanCollect();
        }

        public override void StartEx()
        {
            MasterPinataItem.StartEx();
        }

        public override void ExplodeBySuperMagicItem()
        {
            MasterPinataItem.ExplodeBySuperMagicItem();
        }

        public override bool InBubble()
        {
            return MasterPinataItem.InBubble();
        }

        /// <summary>
        /// A null cell leaves the sub-item with its previous curCell. Otherwise the sub-item is
        /// placed into the cell as its current item.
        /// </summary>
        public void BindCell(Cell cell)
        {
            if (cell != null)
            {
                curCell = cell;
                cell.SetItem(this);
            }
        }

        //只有右下角的子物块有实体，其他子物块功能依附于右下角物块上
        public override bool hasEntity()
        {
            if (IsBottomRight)
                return true;
            return false;
        }

        public override bool IsFakeItem()
        {
            return true;
        }
    }
}
