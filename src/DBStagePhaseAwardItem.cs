/*
 * Row of tb_stagePhaseAward keyed by Id, with IsGet stored as an int that DBStagePhaseAwardMgr
 * sets to 1 or 0, inserted or updated through DBHelper.
 */
using SQLite.Attribute;

namespace IxroLia
{
	[TableAttribute("tb_stagePhaseAward")]
	public class DBStagePhaseAwardItem : DBHandler
	{
		public DBStagePhaseAwardItem ()
		{
            Id = 0;
            IsGet = 0;
		}
			
		[PrimaryKeyAttribute]
		public int Id { get { return id; } set { id = value; } }
		private int id;

		public int IsGet { get { return isGet; } set { isGet = value; } }
		private int isGet;

		public void insertDBHandler()
		{
			DBHelper.Inst.Insert(this);
		}

		public void saveDBHandler()
		{
			DBHelper.Inst.Update(this);
		}
	}
}
