/*
 * Occupies an extra cell on behalf of a master BlasterItem. To game rules it reports the Blaster
 * type, but its real type is FakeBlaster, and it has no entity and no score of its own. It
 * forwards falling, the explode checks, bubble state, score value and the BiliBili animation to
 * MasterItem, so MasterItem must be set before any of these calls.
 */
namespace IxroLia
{
	using UnityEngine;

	public class BlasterFakeItem : Item
	{
		public BlasterItem MasterItem;
		public BlasterFakeItem()
		{
		}

		public override ItemType GetItemType()
		{
			return ItemType.Blaster;
		}

		public override bool CanFall()
		{
			return MasterItem.CanFall();
		}

		public override bool IsMagicEffectable()
		{
			return MasterItem.IsMagicEffectable();
		}

		public override bool CanEXByMagic()
		{
			return MasterItem.CanEXByMagic();
		}

		public override bool CanExBySupperMagic()
		{
			return MasterItem.CanExBySupperMagic();
		}

		public override bool CanExByMine()
		{
			return MasterItem.CanExByMine();
		}

		public override bool CanExByCar()
		{
			return MasterItem.CanExByCar();
		}

		public override bool CanExByHammer()
		{
			return MasterItem.CanExByHammer();
		}

		public override bool CanCastShadow()
		{
			// Casts a shadow whatever the master says.
			return true;
		}

		public override bool InBubble()
		{
			return MasterItem.InBubble();
		}

		/// <summary>
		/// Does nothing for a null cell; otherwise it links the item and the cell to each other.
		/// </summary>
		public void BindCell(Cell cell)
		{
			if (cell != null) {
				curCell = cell;
				cell.SetItem (this);
			}
		}

		public override ItemType GetRealItemType()
		{
			return ItemType.FakeBlaster;
		}

		public override bool hasEntity()
		{
			return false;
		}

		public override bool IsFakeItem()
		{
			return true;
		}

		public override bool HasScore()
		{
			return false;
		}

		public override int Score()
		{
			return MasterItem.Score();
		}

		public override void ShowBiliBiliAnim()
		{
			MasterItem.ShowBiliBiliAnim();
		}

		/// <summary>
		/// The empty body means a super-magic explosion on this item does nothing here.
		/// </summary>
		public override void ExplodeBySuperMagicItem()
		{
		}
	}
}
