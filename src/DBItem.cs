/*
 * A bag row in table tb_bag holding an id, an amount and a data string. Amount and data are kept
 * as ObscuredInt and ObscuredString while in memory.
 */
namespace IxroLia
{
	using CodeStage.AntiCheat.ObscuredTypes;
	using SQLite.Attribute;

	[TableAttribute("tb_bag", null)]
	public class DBItem : DBHandler
	{
		public int Amount
		{
			get
			{
				return (int)this.amount;
			}
			set
			{
				this.amount = value;
			}
		}

		[PrimaryKey]
		public int Id
		{
			get
			{
				return this.id;
			}
			set
			{
				this.id = value;
			}
		}

		public string Data
		{
			get
			{
				return (string)this.data;
			}
			set
			{
				this.data = value;
			}
		}

		public void insertDBHandler()
		{
			DBHelper.Inst.Insert(this);
		}

		/// <summary>
		/// Builds an UPDATE on amount and data keyed by id, whereas saveDBHandler updates the row
		/// through the connection directly.
		/// </summary>
		public string genSaveSqlCode()
		{
			string tableName = DBHelper.Inst.GetTableName<DBItem>();
			string result = DBHelper.Inst.GenSqlCode(tableName, new object[]
			{
				"amount",
				this.Amount,
				"data",
				this.data
			}, new object[]
			{
				"id",
				this.id
			});
			return result;
		}

		public void saveDBHandler()
		{
			DBHelper.Inst.Update(this);
		}

		public DBItem()
		{
		}

		private int id;

		private ObscuredInt amount;

		/// <summary>
		/// Starts as the empty string, so a freshly constructed item has empty data rather than
		/// null.
		/// </summary>
		private ObscuredString data = string.Empty;
	}
}
