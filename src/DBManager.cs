/*
 * Singleton that opens the database and brings each persisted subsystem into memory once per
 * session. InitDBAll calls DBHelper.Inst.Invoke before any table work, then for each table creates
 * or alters it and either seeds or loads it, publishing the managers through DBCache. ClearCache
 * lets the next InitDBAll run again, and OnLoginSuccess and InitUser handle the user record, which
 * is kept in PlayerPrefs.
 */
using Google.Protobuf.Collections;
using SqlCipher4Unity3D;
using System.Collections.Generic;

namespace IxroLia
{
	public class DBManager
    {
        private bool HasInited = false;
        private static readonly DBManager inst = new DBManager();

        public static DBManager Inst { get { return inst; } }

        /// <param name="force">是否强制重新初始化数据库， 用于也登陆注销</param>
        public void InitDBAll(bool force = false) {
            // A second call is ignored unless force is true or ClearCache has reset the flag.
            if (HasInited && !force) {
                return;
            }
            HasInited = true;

            DBHelper.Inst.Invoke();

            InitStageStar();
            InitBag();
            InitDBLimitItem();
            InitDBNoChargeLive();
            InitDBStagePhaseAward();
            InitDBGameLog();
        }

        public void OnLoginSuccess(string token, string userId, int archVersion, string name) {
            DBUser user = DBCache.Inst.user;
            user.UserId = userId;
            user.GameId = IxroLia.SDKData.Instance.SDKUserId;
            // An archVersion of -1 keeps the stored value; all fields are then written out by
            // Save.
            if (archVersion != -1) {
                user.Archversion = archVersion;
            }
            user.Token = token;
            user.Save ();

            SDKUtil.StartUMengAndTalkingData ();
            SDKUtil.CheckSDKBind();
        }

        public void InitUser() {
            if (DBCache.Inst.user == null) {
                DBCache.Inst.user = new DBUser ();
            }
            DBCache.Inst.user.Load ();
        }

        public void InitBag() {
            if (!DBUtils.exist<DBItem> ()) {
                Bag.CreateTable ();
                Bag.Inst.InitBag ();
            } else {
                // CreateTable runs in both branches, so an existing table is also
                // created-or-altered; only a new table is filled by InitBag, an existing one is
                // loaded.
                Bag.CreateTable ();
                Bag.Inst.LoadDBHandler();
            }
            DBCache.Inst.bag = Bag.Inst;
        }

        void InitDBNoChargeLive() {
            if (!DBUtils.exist<DBNoChargeLive> ()) {
                DBNoChargeLiveMgr.CreateTable ();
                IxroLia.Logger.Log ("DataBase created tb_cd.");
            }
            else {
                DBNoChargeLiveMgr.CreateTable ();
                // Reads DBCache.Inst.user.UserId, so the user must be loaded first; the id is
                // escaped for the double-quoted SQL literal.
                List<DBHandler> list = DBHelper.Inst.SelectAllWithCondition<DBNoChargeLive>("UserId == \"" + DBUtils.EscapeSqlString(DBCache.Inst.user.UserId) + "\"");
                DBNoChargeLiveMgr.Inst.LoadDBHandler (list);
            }
            DBCache.Inst.live = DBNoChargeLiveMgr.Inst;
        }

        void InitDBGameLog() {
            if (!DBUtils.exist<DBGameLog>()) {
                DBGameLogManager.CreateTable ();
                IxroLia.Logger.Log ("DataBase created tb_GameLogItem.");
            }
            else {
                DBGameLogManager.Instance.LoadDBHandler ();
            }
        }

        void InitStageStar() {
			DBStageStar.Inst.InitData();
        }

		void InitDBLimitItem() {
			if (!DBUtils.exist<DBLimitItem> ()) {
				DBLimitItemMgr.CreateTable ();
			}
			else {
				DBLimitItemMgr.CreateTable ();
				DBLimitItemMgr.Instance.LoadDBData();
			}
			DBCache.Inst.limitItem = DBLimitItemMgr.Instance;
		}

        void InitDBStagePhaseAward()
        {
            if (!DBUtils.exist<DBStagePhaseAwardItem>())
            {
                DBStagePhaseAwardMgr.CreateTable();
                IxroLia.Logger.Log("DataBase created tb_stagePhaseAward.");
            }
            else
            {
                DBCache.Inst.dbStagePhaseAwardMgr.LoadDBHandler();
            }
        }

        public void ClearCache() {
            HasInited = false;
        }
	}

}
