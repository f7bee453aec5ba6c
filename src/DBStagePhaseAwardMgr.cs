/*
 * Caches tb_stagePhaseAward rows by Id and writes each claim flag through to the table: an unknown
 * id is inserted, a known one updated. Clear empties only the cache.
 */
using System.Collections.Generic;
using SqlCipher4Unity3D;

namespace IxroLia
{
	public class DBStagePhaseAwardMgr
	{
		private readonly Dictionary<int ,DBStagePhaseAwardItem> itemAll = new Dictionary<int, DBStagePhaseAwardItem>();

		public Dictionary<int, DBStagePhaseAwardItem> ItemAll { get { return itemAll; } }

		public static void CreateTable() {
			DBHelper.Inst.CreateOrAlterTable<DBStagePhaseAwardItem> (CreateFlags.None);
		}

		public void Clear() {
			itemAll.Clear ();
		}
        /// <summary>
        /// true is yes ;false not
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isGet"></param>
		public void SetItemData(int id, bool isGet){
			// True is stored as 1 and false as 0; a known id has its row updated in place.
			if (!ItemAll.ContainsKey (id)) {
				DBStagePhaseAwardItem item = InsertItemNew (id, isGet?1:0);
				ItemAll.Add (item.Id, item);
				return;
			}
            DBStagePhaseAwardItem dbItem = ItemAll [id];
            dbItem.Id = id;
            dbItem.IsGet = isGet ? 1 : 0;
            dbItem.saveDBHandler ();
		}

		public bool IsGet(int id)
		{
			if (!ItemAll.ContainsKey (id)) {
				return false;
			}
			// Any stored value other than 1 reads as not claimed, as does an id with no row.
			return ItemAll[id].IsGet == 1 ? true : false;
		}

		public void LoadDBHandler() {
			List<DBHandler> items = DBHelper.Inst.SelectAll<DBStagePhaseAwardItem> ();
			if (items == null || items.Count == 0) {
				return;
			}
			foreach (DBHandler item in items) {
				DBStagePhaseAwardItem tmp  = (DBStagePhaseAwardItem) item;
				// The first loaded row for an Id is kept, so reloading without Clear leaves cached
				// objects unchanged.
				if (ItemAll.ContainsKey (tmp.Id)) {
					continue;
				}
				ItemAll.Add (tmp.Id, tmp);
			}
		}

		private static DBStagePhaseAwardItem InsertItemNew(int id, int IsGet) {
			DBStagePhaseAwardItem ret = new DBStagePhaseAwardItem();
			ret.Id = id;
			ret.IsGet = IsGet;
			ret.insertDBHandler();
			return ret;
		}
	}
}
