/*
 * Holds the process-wide cached session state (user, bag, item managers and login flags) in one
 * eagerly created instance. ClearCache resets that state together with several other managers'
 * caches.
 */
namespace IxroLia
{
	using CodeStage.AntiCheat.ObscuredTypes;

	public class DBCache
	{
		public static DBCache Inst
		{
			get
			{
				return DBCache.inst;
			}
		}

		public DBCache()
		{
			this.dbStagePhaseAwardMgr = new DBStagePhaseAwardMgr();
		}

		/// <summary>
		/// Bag and live are dropped and must be rebuilt before use, while limitItem keeps its
		/// object and only loses its contents. User is emptied only when clearUser is true.
		/// </summary>
		public void ClearCache(bool clearUser = false)
		{
			this.IsLogin = false;
			TutorialDataManager.ClearCache();
			ActivityManager.Instance.ClearCache();
			GuildManager.Instance.ClearCache();
			if (this.live != null)
			{
				this.live = null;
			}
			if (this.limitItem != null)
			{
				this.limitItem.Clear();
			}
			if (this.bag != null)
			{
				this.bag.ItemAll.Clear();
				this.bag = null;
			}
			if (clearUser)
			{
				this.user.Clear();
			}
			DBNoChargeLiveMgr.Inst.Clear();
			DBGameLogManager.Instance.Clear();
			this.dbStagePhaseAwardMgr.Clear();
			DBStageStar.Inst.Clear();
			DBManager.Inst.ClearCache();
		}

		/// <summary>
		/// DBHelper.OpenDB reads this user to choose and open the per-user database file.
		/// </summary>
		public DBUser user;

		public Bag bag;

		public DBStagePhaseAwardMgr dbStagePhaseAwardMgr;

		public DBNoChargeLiveMgr live;

		public DBLimitItemMgr limitItem;

		public bool IsLogin;

		public bool NoticeStrongUpdate;

		public string userMsg = "";

		private static readonly DBCache inst = new DBCache();
	}
}
