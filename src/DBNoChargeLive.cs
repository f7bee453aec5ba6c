/*
 * Row of tb_noChargeLive keyed by Key, with a user id, name and helping user id; inserts and
 * deletes go through DBHelper, while saveDBHandler writes nothing.
 */
using SQLite.Attribute;
using System.Text;

namespace IxroLia
{
	/// <summary>
	/// 表示一次免费救人的的数据
	/// </summary>
	[TableAttribute("tb_noChargeLive")]
	public class DBNoChargeLive : DBHandler
	{
		public DBNoChargeLive()
		{
		}

		public string UserId { get { return userId; } set { userId = value; } }
		string userId;

		public string Name { get { return name; } set { name = value; } }
		string name;

		[PrimaryKeyAttribute]
		public string Key { get { return key; } set { key = value; } }
		string key;

		public string HelpUserId { get { return helpUserId; } set { helpUserId = value; } }
		string helpUserId;

		public void insertDBHandler()
		{
			DBHelper.Inst.Insert(this);
		}

		public void Delete() {
			DBHelper.Inst.Delete (this);
		}

		public void saveDBHandler()
		{

		}

		/// <summary>
		/// 去代替 GetHashCode
		/// </summary>
		/// <returns>The code.</returns>
		public int HashCode() {
			// Hashes the four fields appended in a fixed order; null fields append nothing, so the
			// result depends only on the joined text.
			var sb = new StringBuilder ();
			sb.Append (name);
			sb.Append (userId);
			sb.Append (key);
			sb.Append (helpUserId);
			return sb.ToString ().GetHashCode ();
		}
	}

}
