/*
 * Singleton list of DBNoChargeLive records kept in step with tb_noChargeLive: adds and deletes
 * change both the list and the table, while Clear and LoadDBHandler touch only the list.
 */
using System.Collections.Generic;
using SqlCipher4Unity3D;

namespace IxroLia
{
	public class DBNoChargeLiveMgr : IResetter
	{
		private static readonly DBNoChargeLiveMgr inst = new DBNoChargeLiveMgr();
		public static DBNoChargeLiveMgr Inst { get { return inst; } }

		private readonly List<DBNoChargeLive> list = new List<DBNoChargeLive>();
		public List<DBNoChargeLive> List { get { return list; } }

		public void Add(DBNoChargeLive live)
		{
			// A Key already in the list makes the call a no-op, so no second insert reaches the
			// table.
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].Key == live.Key)
				{
					return;
				}
			}
			live.insertDBHandler();
			list.Add(live);
		}

		public void Delete(string key) {
			int index = -1;
			// Scanning goes on after a match, so with repeated Keys the last one is deleted.
			for (int i = 0; i < list.Count; i++) {
				if (list [i].Key == key) {
					index = i;
				}
			}
			if (index != -1) {
				Delete (index);
			}
		}

		public void Delete(DBNoChargeLive live) {
			live.Delete ();
			list.Remove (live);
		}


		public void Delete (int index) {
			var live = list [index];
			live.Delete ();
			list.RemoveAt (index);
		}

		public void Clear() {
			list.Clear ();
		}

		public void LoadDBHandler(List<DBHandler> list) {
			if (list == null) {
				return;
			}
			foreach(DBHandler h in list) {
				this.list.Add ((DBNoChargeLive)h);
			}
		}

		public static void CreateTable() {
			DBHelper.Inst.CreateOrAlterTable<DBNoChargeLive> (CreateFlags.None);
		}

        public void resetHandler()
        {
        }
    }
}
