/*
 * Defines the operation codes and the SQLite row type for the local game action log. Each row
 * holds an operation code and up to four numeric parameters whose meaning depends on that code,
 * and rows are written or removed through DBHelper.
 */
namespace IxroLia
{
	using CodeStage.AntiCheat.ObscuredTypes;
	using SQLite.Attribute;

	/// <summary>
	/// These are the values DBGameLogManager stores in OpType, e.g. 8 from AddBuild and 5 from
	/// AddLevelLog.
	/// </summary>
	public class GameOPType
	{
		public const int BuyItem = 0;

		public const int UseItem = 1;

		public const int UseLimitItem = 2;

		public const int BuyExtra = 3;

		public const int RemainHeart = 4;

		public const int LevelComplete = 5;

		public const int Tutorial = 6;

		public const int Quest = 7;

		public const int Build = 8;
	}

	[TableAttribute("tb_gameLog", null)]
	public class DBGameLog : DBHandler
	{
		private long id;

		private int opType;

		private long param1;

		private long param2;

		private long param3;

		private long param4;

		public DBGameLog()
		{
			this.id = 0L;
			this.opType = 0;
			this.param1 = 0L;
			this.param2 = 0L;
			this.param3 = 0L;
			this.param4 = 0L;
		}

		/// <summary>
		/// Holds the sequence number DBGameLogManager assigns in AddLog, and is the key that
		/// DeleteLessThan compares against.
		/// </summary>
		[PrimaryKey]
		public long Id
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

		public int OpType
		{
			get
			{
				return this.opType;
			}
			set
			{
				this.opType = value;
			}
		}

		public long Param1
		{
			get
			{
				return this.param1;
			}
			set
			{
				this.param1 = value;
			}
		}

		public long Param2
		{
			get
			{
				return this.param2;
			}
			set
			{
				this.param2 = value;
			}
		}

		public long Param3
		{
			get
			{
				return this.param3;
			}
			set
			{
				this.param3 = value;
			}
		}

		public long Param4
		{
			get
			{
				return this.param4;
			}
			set
			{
				this.param4 = value;
			}
		}

		public void insertDBHandler()
		{
			DBHelper.Inst.Insert(this);
		}

		public void saveDBHandler()
		{
		}

		public void deleteDBHandler()
		{
			DBHelper.Inst.Delete(this);
		}
	}
}
