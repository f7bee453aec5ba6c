/*
 * Reads background unlock rows from a binary text asset into static tables. Load fetches the
 * asset, and Parse checks the type token, keeps the header's column names and types, and calls
 * Add_UnlockBg once per row. Add_UnlockBg reads fifteen fields in a fixed order, including one int
 * array. Between fields, checkInvalid uses the header to read past any columns not kept here. Each
 * row is stored in array in file order and in dic under its id. Get and GetConfig look up dic, and
 * Clear resets both along with resLoaded.
 */
namespace IxroLia
{
	using System.Collections.Generic;
	using UnityEngine;
	using Utils;
	using System; 

	[System.Serializable]
	public class ConfUnlockBg
	{
		public int id;
		public int level;
		public int unlockFg;
		public int unLockBg;
		public int unLockMoney;
		public string prefab;
		public string Bg;
		public int bgAnimTime1;
		public int bgAnimTime2;
		public int fgAnimTime1;
		public int fgAnimTime2;
		public int MaxrewardNums;
		public int rewardGoldNums;
		public int[] rewardItemsDay;
		public int rewardItemsSec;

		public ConfUnlockBg(){}

		public ConfUnlockBg(int id, int level, int unlockFg, int unLockBg, int unLockMoney, string prefab, string Bg, int bgAnimTime1, int bgAnimTime2, int fgAnimTime1, int fgAnimTime2, int MaxrewardNums, int rewardGoldNums, int[] rewardItemsDay, int rewardItemsSec)
		{
			this.id = id;
			this.level = level;
			this.unlockFg = unlockFg;
			this.unLockBg = unLockBg;
			this.unLockMoney = unLockMoney;
			this.prefab = prefab;
			this.Bg = Bg;
			this.bgAnimTime1 = bgAnimTime1;
			this.bgAnimTime2 = bgAnimTime2;
			this.fgAnimTime1 = fgAnimTime1;
			this.fgAnimTime2 = fgAnimTime2;
			this.MaxrewardNums = MaxrewardNums;
			this.rewardGoldNums = rewardGoldNums;
			this.rewardItemsDay = rewardItemsDay;
			this.rewardItemsSec = rewardItemsSec;
		}

		public static void Load(AssetBundleData data)
		{
			TextAsset ta = data.getAsset<TextAsset> ("unlockbg");
			Parse (ta);
		}

		private static void Parse(TextAsset ta)
		{
			if (ta == null) {
				Logger.LogError ("text asset is null");
				return;
			}
			byte[] bytes = ta.bytes;
			ReadStream rs = new ReadStream (bytes);
			// The leading int is read only to move on to the token.
			int r_version = rs.ReadInt ();
			string token = rs.ReadString (true);
			if (token != "ConfUnlockBg") {
				Logger.LogWarn ("invalid file flag" + token);
				return;
			}
			
			// Column name and type pairs that give the layout of each row. They are read afresh
			// on every load.
			data_name_list.Clear();
			data_type_list.Clear();
			short name_count = rs.ReadShort();
			for(int i=0;i<name_count;i++)
			{
				data_name_list.Add(rs.ReadString(true));
				data_type_list.Add(rs.ReadString(true));
			}

			// Row count. resLoaded is set once all rows are read, even if there are none. A null
			// asset or a wrong token returns early and leaves it as it was.
			int len = rs.ReadInt ();
			for (int i = 0; i < len; i++) {
				Add_UnlockBg(rs);
			}
			resLoaded = true;
			if (array.Count > 0)
				Logger.Log ("data name ["+token+"] last row id = " + array[array.Count-1].id);
		}

		private static bool isArrayType(string type)
		{
			// A column type holding both brackets, such as int[], is read as a short count
			// followed by that many values.
			return (type.Contains("[") && type.Contains("]"));
		}

		private static void readInvalid(ReadStream rs,string type)
		{
			// Lower-cased prefix tests pick the read. An int[] element is read as an int, and a
			// type with none of these prefixes consumes no bytes.
			if(type.ToLower().StartsWith("bool"))
				rs.ReadBool();
			else if(type.ToLower().StartsWith("byte"))
				rs.ReadByte();
			else if(type.ToLower().StartsWith("short"))
				rs.ReadShort();
			else if(type.ToLower().StartsWith("int"))
				rs.ReadInt();
			else if(type.ToLower().StartsWith("long"))
				rs.ReadLong();
			else if(type.ToLower().StartsWith("float"))
				rs.ReadFloat();
			else if(type.ToLower().StartsWith("double"))
				rs.ReadDouble();
			else if(type.ToLower().StartsWith("string"))
				rs.ReadString(true);
		}

		private static int checkInvalid(ReadStream rs, int realIndex, string name)
		{
			// Each column from realIndex whose name differs from name is read by type and
			// discarded. The loop stops at the match or at the header count. For a header id,
			// level, extra, unlockFg, a search for unlockFg from 2 reads extra, then returns 3. An
			// absent name consumes every remaining column.
			for(;realIndex < data_name_list.Count && data_name_list[realIndex] != name;realIndex++)
			{
				string type = data_type_list[realIndex];
				if(isArrayType(data_type_list[realIndex]))
				{
					short length = rs.ReadShort();
					for (int i = 0; i < length; i++)
						readInvalid (rs, type);
				}
				else
					readInvalid(rs,type);
			}
			return realIndex;
		}

		/// <summary>
		/// On a miss, config comes back null along with false.
		/// </summary>
		public static bool GetConfig(int id,out ConfUnlockBg config){
			if (dic.TryGetValue (id, out config)) {
				return true;
			}
			return false;
		}

		public static ConfUnlockBg Get(int id){
			ConfUnlockBg config;
			if (dic.TryGetValue (id, out config)) {
				return config;
			}
			return null;
		}

		public static void Clear()
		{
			dic.Clear ();
			array.Clear();
			resLoaded=false;
		}

		private static void Add_UnlockBg(ReadStream rs)
		{
		 	int array_len;
			int index = -1;
			// index is raised before each search, so the search starts just past the column last
			// matched. The header has to keep these fields in this order.
			index ++; index = checkInvalid (rs, index, "id");
			int id = rs.ReadInt();
			index ++; index = checkInvalid (rs, index, "level");
			int level = rs.ReadInt();
			index ++; index = checkInvalid (rs, index, "unlockFg");
			int unlockFg = rs.ReadInt();
			index ++; index = checkInvalid (rs, index, "unLockBg");
			int unLockBg = rs.ReadInt();
			index ++; index = checkInvalid (rs, index, "unLockMoney");
			int unLockMoney = rs.ReadInt();
			index ++; index = checkInvalid (rs, index, "prefab");
			string prefab = rs.ReadString(true);
			index ++; index = checkInvalid (rs, index, "Bg");
			string Bg = rs.ReadString(true);
			index ++; index = checkInvalid (rs, index, "bgAnimTime1");
			int bgAnimTime1 = rs.ReadInt();
			index ++; index = checkInvalid (rs, index, "bgAnimTime2");
			int bgAnimTime2 = rs.ReadInt();
			index ++; index = checkInvalid (rs, index, "fgAnimTime1");
			int fgAnimTime1 = rs.ReadInt();
			index ++; index = checkInvalid (rs, index, "fgAnimTime2");
			int fgAnimTime2 = rs.ReadInt();
			index ++; index = checkInvalid (rs, index, "MaxrewardNums");
			int MaxrewardNums = rs.ReadInt();
			index ++; index = checkInvalid (rs, index, "rewardGoldNums");
			int rewardGoldNums = rs.ReadInt();
			index ++; index = checkInvalid (rs, index, "rewardItemsDay");
			// This is a short element count followed by that many ints. A count of 0 gives an
			// empty array, and a negative count makes new int[] throw OverflowException.
			array_len = rs.ReadShort();
			int[] rewardItemsDay = new int[array_len];
			for(int i_rewardItemsDay = 0; i_rewardItemsDay<array_len; i_rewardItemsDay++)
				rewardItemsDay[i_rewardItemsDay] = rs.ReadInt();
			
			index ++; index = checkInvalid (rs, index, "rewardItemsSec");
			int rewardItemsSec = rs.ReadInt();

			// Consumes any columns after rewardItemsSec, up to the header's end or a column with
			// an empty name, so the next row begins at its first column.
			index ++; index = checkInvalid (rs, index, "");

			ConfUnlockBg config = new ConfUnlockBg(id,level,unlockFg,unLockBg,unLockMoney,prefab,Bg,bgAnimTime1,bgAnimTime2,fgAnimTime1,fgAnimTime2,MaxrewardNums,rewardGoldNums,rewardItemsDay,rewardItemsSec);
			// Dictionary.Add throws on a repeated id. Parse does not empty dic or array, so Clear
			// must run before the same file is parsed again.
			dic.Add (id, config);
			array.Add (config);
	 
		}

		/// <summary>
		/// Set by Parse after a successful read and reset by Clear.
		/// </summary>
		public static bool resLoaded=false;
		public static List<ConfUnlockBg> array = new List<ConfUnlockBg>();
		public static Dictionary<int, ConfUnlockBg> dic= new Dictionary<int, ConfUnlockBg>();
		private static List<string> data_name_list = new List<string>();
		private static List<string> data_type_list = new List<string>();
	}
}
