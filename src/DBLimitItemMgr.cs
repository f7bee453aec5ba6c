/*
 * Keeps an in-memory cache of time-limited items over tb_limititem and writes every change through
 * to the database. Each item is held once in id2ItemDict by Id, and its Id also goes into the list
 * for its original id in originalId2ListDict, which Add2CacheList keeps sorted by rising
 * ExpireTime. Consuming calls take from the front of a list, so the soonest-expiring stock is used
 * first, and the query methods delete expired entries they pass. CreateTable and LoadDBData run at
 * start-up, before the cache is read.
 */
using System.Collections.Generic;
using UnityEngine;
using PDef;
using SqlCipher4Unity3D;

namespace IxroLia
{
	public class DBLimitItemMgr
	{
		/// <summary>
		/// 与id2ItemDict，所对应的原始id列表 
		/// </summary>
		public Dictionary<int, List<long>> originalId2ListDict = new Dictionary<int, List<long>>();

		/// <summary>
		/// 原始id，单条物品数据
		/// </summary>
		public Dictionary<long, DBLimitItem> id2ItemDict = new Dictionary<long, DBLimitItem>();

		private static DBLimitItemMgr instance;
		public static DBLimitItemMgr Instance {
			get {
				if (instance == null) {
					instance = new DBLimitItemMgr();
				}
				return instance;
			}
		}

		public static void CreateTable() {
			DBHelper.Inst.CreateOrAlterTable<DBLimitItem> (CreateFlags.None);
		}

		/// <summary>
		/// Takes only the id out of the list for oid; the list must exist or the indexer throws,
		/// and id2ItemDict is left as it is.
		/// </summary>
		public void FaultTolerant(int oid, long id) {
			originalId2ListDict[oid].Remove(id);
		}

		public void Clear() {
			originalId2ListDict.Clear();
			id2ItemDict.Clear();
		}

		public void ForceClear() {
			originalId2ListDict.Clear();
			id2ItemDict.Clear();
            DBHelper.Inst.DeleteTable<DBLimitItem>();
		}

		/// <summary>
		/// Rows already expired at load time are deleted from the database instead of cached; the
		/// rest go through Add2CacheList, so each list ends up ordered by expiry.
		/// </summary>
		public void LoadDBData() {
			List<DBHandler> items = DBHelper.Inst.SelectAll<DBLimitItem> ();
			if (items == null || items.Count == 0) {
				return;
			}
			foreach (DBHandler item in items) {
				DBLimitItem dBLimitItem = (DBLimitItem)item;
				if (IsExpire (dBLimitItem)) {
					dBLimitItem.deleteDBHandler ();
					continue;
				}
				Add2CacheList (dBLimitItem);
			}
		}

		/// <summary>
		/// An Id already cached replaces the cached object and updates its row, keeping its place
		/// in the expiry-ordered list; a new Id is inserted and then sorted into the cache.
		/// </summary>
		public void AddData2DB(DBLimitItem item, string reason, bool needLog = true) {
			if (id2ItemDict.ContainsKey (item.Id)) {
				id2ItemDict [item.Id] = item;
				id2ItemDict [item.Id].saveDBHandler ();
			} else {
				item.insertDBHandler ();
				Add2CacheList (item);
			}
			if (needLog) {
				LogItem (item, reason);
			}
		}

        public void AddData2DB(DItem dItem, string reason, bool needLog = true)
        {
            DBLimitItem item = new DBLimitItem();
            item.Id = dItem.Id;
            // Data holds milliseconds and is divided down to the seconds IsExpire compares, e.g.
            // "5000" becomes 5; long.Parse throws on text that is not a whole number.
            item.ExpireTime = long.Parse(dItem.Data) / 1000;//to unix_ts
            item.ItemId = dItem.Pid;
            item.Amount = dItem.ItemNum;
            item.OriginalId = GetOriginalId(dItem.Pid);
            AddData2DB(item, reason, needLog);
        }

		private void LogItem(DBLimitItem item, string reason) {
			var userId = StrTools.GetNumStr (1);
			var amountStr = StrTools.GetNumStr (item.Amount);
			var itemId = item.ItemId.ToString ();
			SDKLogUtil.getInstance ().LogItemFlow ("1", userId, itemId, amountStr, reason, SDKUtil.cliVersion);
		}

		/// <summary>
		/// Items with no config entry get original id 0, so they all share the list keyed by 0.
		/// </summary>
		int GetOriginalId(int itemId) {
			ConfItem data = ConfItem.Get (itemId);
			if (data == null) {
				return 0;
			}
			return data.originalId;
		}

		/// <summary>
		/// Inserts before the first entry that expires strictly later, so equal times keep arrival
		/// order; e.g. expiries [100, 200] plus a new 150 give [100, 150, 200]. An unknown oid
		/// starts a new one-element list.
		/// </summary>
		void Add2CacheList(DBLimitItem item) {
			int oid = item.OriginalId;
			long id = item.Id;
			//添加到List
			if (originalId2ListDict.ContainsKey (oid)) {
				var list = originalId2ListDict [oid];
				bool succ = false;
				for (int i = 0; i < list.Count; i++) {
					var commonId = list[i];
					var commonItem = id2ItemDict [commonId];
					if (commonItem.ExpireTime > item.ExpireTime) {
						succ = true;
						list.Insert (i, item.Id);
						break;
					}
				}
				if (!succ) {
					list.Add (item.Id);
				}
			}
			else {
				List<long> list = new List<long> ();
				list.Add (id);
				originalId2ListDict.Add (item.OriginalId, list);
			}
			//添加到Dict
			if (!id2ItemDict.ContainsKey (id)) {
				id2ItemDict.Add (id, item);
			}
		}

		public void ReduceDBData(DBLimitItem item, int num) {
			item.Amount -= num;
			item.saveDBHandler ();
		}

		public void RemoveDBData(DBLimitItem item) {
			item.deleteDBHandler ();
			RemoveCacheItem(item);
		}

		void RemoveCacheItem(DBLimitItem item) {
			var oid = item.OriginalId;
			var id = item.Id;
			//移除List
			if (originalId2ListDict.ContainsKey (oid)) {
				var list = originalId2ListDict [oid];
				if (list.Contains (id)) {
					list.Remove (id);
					if (list.Count <= 0) {
						originalId2ListDict.Remove (oid);
					}
				}
			}
			//移除Dict
			if (id2ItemDict.ContainsKey (id)) {
				id2ItemDict.Remove (id);
			}
		}

		/// <summary>
		/// 使用物品
		/// </summary>
		/// <returns>返回第一个过期的道具</returns>
		/// <param name="itemId">Item identifier.</param>
		public DBLimitItem UseItemById(int itemId) {
			// The argument is matched against original-id keys. The front entry, which expires
			// soonest, loses one unit and is deleted from table and cache at zero; expiry is not
			// checked, and the returned object may already be removed.
			if (!originalId2ListDict.ContainsKey (itemId)) {
				return null;
			}
			var list = originalId2ListDict [itemId];
			var commonId = list[0];
			var item = id2ItemDict [commonId];
			item.Amount--;
			if (item.Amount <= 0) {
				RemoveDBData (item);
			} else {
				item.saveDBHandler ();
			}
			return item;
		}

		// 同类型的物品，使用一定的数量
		public bool UseOriginalItem(int originalId, int num) {
			// The list for originalId must exist, or the indexer throws KeyNotFoundException.
			var list = originalId2ListDict [originalId];
			// The update part decrements then increments, so i stays 0: each RemoveDBData takes
			// the front id out of this same list and the next moves to index 0. E.g. amounts [2,
			// 5] and num 4: the first is removed, num becomes 2, the second drops to 3.
			for (int i = 0; i < list.Count; i--, i++) {
				var commonId = list [i];
				var currentLimitItem = id2ItemDict [commonId];
                DBGameLogManager.Instance.AddUseLimitItemLog(currentLimitItem.ItemId, currentLimitItem.Id, TimeUtil.GetSyncEndServerTime());
				if (currentLimitItem.Amount > num) {
					ReduceDBData (currentLimitItem, num);
					break;
				} else if (currentLimitItem.Amount == num) {
					RemoveDBData (currentLimitItem);
					break;
				} else {
					num -= currentLimitItem.Amount;
					RemoveDBData (currentLimitItem);
				}
			}
			return true;
		}

		public int GetOriginalItemNum(int originalId) {
			if (!originalId2ListDict.ContainsKey (originalId)) {
				return 0;
			}
			int count = 0;
			var list = originalId2ListDict [originalId];
			for (int i = 0; i < list.Count; i++) {
				var commonId = list [i];
				if (!id2ItemDict.ContainsKey (commonId)) {
					FaultTolerant(originalId, commonId);
					continue;
				}
				var item = id2ItemDict [commonId];
				if (IsExpire (item)) {
					RemoveDBData (item);
					// RemoveDBData takes this id out of the same list, so the next entry shifts
					// into index i and i steps back to read it.
					i--;
                    continue;
				}
				count = count + item.Amount;
			}
			return count;
		}

		/// <summary>
		/// 特定部位的物品的数量。避免使用 GetOriginalItemNum
		/// </summary>
		public int GetOriginalItemOneNum(int originalId) {
			if (!originalId2ListDict.ContainsKey (originalId)) {
				return 0;
			}
			int count = 0;
			var list = originalId2ListDict [originalId];
			for (int i = 0; i < list.Count; i++) {
				var commonId = list [i];
				if (!id2ItemDict.ContainsKey (commonId)) {
					FaultTolerant(originalId, commonId);
					continue;
				}
				var item = id2ItemDict [commonId];
				if (IsExpire (item)) {
					RemoveDBData (item);
					i--;
					continue;
				}
				// Only the amount of the first unexpired entry counts, not the total.
				count = item.Amount;
				break;
			}
			return count;
		}

		public bool HasOriginalItem(int originalId) {
			if (!originalId2ListDict.ContainsKey (originalId)) {
				return false;
			}
			var list = originalId2ListDict [originalId];
			for (int i = 0; i < list.Count; i++) {
				var commonId = list [i];
				if (!id2ItemDict.ContainsKey (commonId)) {
					FaultTolerant(originalId, commonId);
					continue;
				}
				var item = id2ItemDict [commonId];
				if (IsExpire (item)) {
					RemoveDBData (item);
					i--;
					continue;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// 获取临时墙未过期的临时墙的有效期
		/// </summary>
		public int GetExpireTime(int originalId)
		{
			if (!originalId2ListDict.ContainsKey(originalId))
			{
				return -1;
			}
			var list = originalId2ListDict[originalId];
			var commonId = list[0];
			if (!id2ItemDict.ContainsKey(commonId))
			{
				FaultTolerant(originalId, commonId);
				return -1;
			}
			DBLimitItem dBLimitItem = id2ItemDict[commonId];
            // Seconds left on the soonest-expiring entry, negative once it has passed.
            int time = (int)(dBLimitItem.ExpireTime - TimeUtil.GetSyncEndServerTime());
			return time;
		}

		public bool IsExpire(DBLimitItem item) {
			long now = TimeUtil.GetSyncEndServerTime();
			return now >= item.ExpireTime;
		}
	}
}
