/*
 * Fills one cell of a multi-cell bird with a fake item that defers most behaviour to the main bird
 * item. Goal type, bubble state, collectability and the bili animation are forwarded to mainItem,
 * so mainItem must be set before those members are used. The sub-item itself scores 0 and cannot
 * be touched, fall, or be exploded by magic, super magic or hammer. Only the sub-item flagged
 * isMainSubItem reports an entity and casts a shadow.
 */
namespace IxroLia
{
    public class BBirdSubItem : Item, ISubItem
    {
        private bool IsBottomRight;
        private Item MainBird;

        public BBirdSubItem() { }

        /// <summary>
        /// Reports ItemType.BigBird as its type and FakeDuck as its real type, while IsFakeItem
        /// answers true.
        /// </summary>
        public override ItemType GetItemType()
        {
            return ItemType.BigBird;
        }

        public override ItemType GetRealItemType()
        {
            return ItemType.FakeDuck;
        }

        public override ItemType GetGoalItemType() {
            // Forwards to MainBird; a null mainItem makes this and the other forwarding members
            // throw.
            return this.MainBird.GetGoalItemType();
        }

        public override int Score()
        {
            return 0;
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
        public override bool CanExByHammer()
        {
            return false;
        }

        public override void ShowBiliBiliAnim()
        {
            this.MainBird.ShowBiliBiliAnim();
        }

        public override bool CanFall()
        {
            return false;
        }

        public override bool InBubble()
        {
            return this.MainBird.InBubble();
        }

        public override bool CanCollect()
        {
            return this.MainBird.CanCollect();
        }

        /// <summary>
        /// When true, this sub-item is the one that answers true for hasEntity and CanCastShadow;
        /// every other sub-item answers false.
        /// </summary>
        public bool isMainSubItem
        {
            get
            {
                return this.IsBottomRight;
            }
            set
            {
                this.IsBottomRight = value;
            }
        }

        public Item mainItem
        {
            get
            {
                return this.MainBird;
            }
            set
            {
                this.MainBird = value;
            }
        }

        /// <summary>
        /// A null cell is ignored. Otherwise the link is set both ways: the sub-item records the
        /// cell and the cell records the sub-item.
        /// </summary>
        public void BindCell(Cell cell)
        {
            if (cell != null)
            {
                this.curCell = cell;
                cell.SetItem(this);
            }
        }

        public override bool hasEntity()
        {
            if (IsBottomRight)
            {
                return true;
            }
            return false;
        }

        public override bool CanCastShadow()
        {
            return this.IsBottomRight;
        }

        public override bool IsFakeItem()
        {
            return true;
        }

        /// <summary>
        /// Empty override: a super-magic explosion leaves the sub-item unchanged.
        /// </summary>
        public override void ExplodeBySuperMagicItem()
        {

        }
    }
}
