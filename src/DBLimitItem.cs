/*
 * Maps one time-limited item to a row of tb_limititem keyed by Id, holding its item id, original
 * id, amount and expiry in seconds; the three handler methods write this object through
 * DBHelper.Inst as an insert, an update or a delete.
 */
using SQLite.Attribute;

namespace IxroLia
{
	[TableAttribute("tb_limititem")]
	public class DBLimitItem : DBHandler
	{
		public DBLimitItem()
		{
		}

		[PrimaryKeyAttribute]
		public long Id { get { return id; } set { id = value; } }
		long id;

		public int ItemId { get { return itemType; } set { itemType = value; } }
		int itemType;

		public int OriginalId { get { return originalType; } set { originalType = value; } }
		int originalType;

		public int Amount { get { return amount; } set { amount = value; } }
		int amount;

		public long ExpireTime { get { return expiretime; } set { expiretime = value; } }
		long expiretime;

		public void insertDBHandler()
		{
			DBHelper.Inst.Insert(this);
		}

		public void saveDBHandler()
		{
			DBHelper.Inst.Update(this);
		}

		public void deleteDBHandler()
		{
            DBHelper.Inst.Delete(this);
		}
	}
}
