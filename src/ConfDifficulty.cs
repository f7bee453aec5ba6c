/*
 * Parses the "difficulty" text asset of an asset bundle into ConfDifficulty rows held in static
 * collections. Load passes the asset to Parse. Parse checks the flag, copies the column header
 * into the static name and type lists, then calls Add_Difficulty once per row. Add_Difficulty
 * reads its int fields and two length-prefixed int arrays in a fixed order, letting checkInvalid
 * skip any columns it does not expect. Each row goes into dic by id and into array in file order.
 * Clear has to run before a second load, because Parse only appends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;
namespace IxroLia{

	[System.Serializable]
	public class ConfDifficulty
	{
		/// <summary>
		/// Set only once every row of a correctly flagged file has been read.
		/// </summary>
		public static bool resLoaded = false;
		public static List<ConfDifficulty> array = new List<ConfDifficulty>();
		/// <summary>
		/// Same instances as array, keyed by id.
		/// </summary>
		public static Dictionary<int, ConfDifficulty> dic = new Dictionary<int, ConfDifficulty>();

		//field
		public int id;
		public int failCount; //失败次数
		public int weight1; //难度系数1
		public int weight2; //难度系数2
		public int weight3; //难度系数3
		public int weight4; //难度系数4
		public int maxFailCount; //最大失败次数
		public int[] item; //发放物品ID集
		public int[] itemnum; //发放物品数量集


		public ConfDifficulty() {
		}	
		public ConfDifficulty(
			int id,
			int failCount,
			int weight1,
			int weight2,
			int weight3,
			int weight4,
			int maxFailCount,
			int[] item,
			int[] itemnum
			) {
			this.id = id;
			this.failCount = failCount;
			this.weight1 = weight1;
			this.weight2 = weight2;
			this.weight3 = weight3;
			this.weight4 = weight4;
			this.maxFailCount = maxFailCount;
			this.item = item;
			this.itemnum = itemnum;
		}	

		public static void Load(AssetBundleData data) {
			TextAsset ta = data.getAsset<TextAsset>("difficulty");
			Parse (ta);
		}

		static void Parse(TextAsset ta) {
			if (ta == null) {
				// A null asset is logged and nothing is parsed.
				Logger.LogError("text asset is null");
				return;
			}
			byte[] datas = ta.bytes;
			ReadStream rs = new ReadStream (datas);
			int ver = rs.ReadInt ();
			string flag = rs.ReadString (true);
			if (flag != "ConfDifficulty") {
				Logger.LogWarn ("invalid file flag" + flag);
				return;
			}
			// A short column count precedes the name/type string pairs; an int row count follows
			// them.
			int headerSize = rs.ReadShort ();
			// The lists are static and used by every row, so each file rebuilds them.
			data_name_list.Clear ();
			data_type_list.Clear ();
			for (int i = 0; i < headerSize; i++) {
				data_name_list.Add (rs.ReadString (true));
				data_type_list.Add (rs.ReadString (true));
			}
			int count = rs.ReadInt ();
			for (int i = 0; i < count; ++i) {
				Add_Difficulty (rs);
			}
			resLoaded = true;
			if (array.Count > 0) {
				Logger.Log ("data name [" + flag + "] last row id = " + array [array.Count-1].id);
			}
		}

		static bool isArrayType(string type) {
			// Bracketed type text marks a length-prefixed array column.
			return type.Contains("[") && type.Contains("]");
		}

		static void readInvalid(ReadStream rs, string type) {
			// Prefix matching lets "int[]" elements read one int each.
			if (type.ToLower().StartsWith("bool")) {
				rs.ReadBool();
			} else
			if (type.ToLower().StartsWith("byte")) {
				rs.ReadByte();
			} else
			if (type.ToLower().StartsWith("short")) {
				rs.ReadShort();
			} else
			if (type.ToLower().StartsWith("int")) {
				rs.ReadInt();
			} else
			if (type.ToLower().StartsWith("long")) {
				rs.ReadLong();
			} else
			if (type.ToLower().StartsWith("float")) {
				rs.ReadFloat();
			} else
			if (type.ToLower().StartsWith("double")) {
				rs.ReadDouble();
			} else
			if (type.ToLower().StartsWith("string")) {
				rs.ReadString(true);
			} 
		}

		static int checkInvalid(ReadStream rs, int realIndex, string name) {
			// Example: with a header of id, extra (string), failCount, a search for "failCount"
			// from index 1 reads and discards one string and returns 2. If the name is never
			// found, all remaining columns are consumed and the header count is returned.
			while (realIndex < data_name_list.Count) {
				if (data_name_list [realIndex] == name) {
					return realIndex;
				}
				string type = data_type_list [realIndex];
				if (isArrayType(data_type_list[realIndex])) {
					int count = rs.ReadShort ();
					for (int j = 0; j < count; j++) {
						readInvalid (rs, type);
					}
				} else {
					readInvalid (rs, type);
				}
				realIndex++;
			}
			return realIndex;
		}

		static List<string> data_name_list = new List<string>();
		static List<string> data_type_list = new List<string>();

		public static bool GetConfig(int id, out ConfDifficulty config){
			// On a miss, config is null and false is returned.
			if (dic.TryGetValue (id, out config)) {
				return true;
			}
			return false;
		}
		public static ConfDifficulty Get(int id){
			ConfDifficulty conf;
			if (dic.TryGetValue (id, out conf)) {
				return conf;
			}
			// Null means the id is absent from dic.
			return null;
		}
		public static void Clear(){
			dic.Clear ();
			array.Clear ();
			resLoaded = false;
		}
			
		static void Add_Difficulty(ReadStream rs) {
			int arrayLen;
			// Starts at -1 so the first search begins at column 0.
			int realIndex = -1;
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "id");
			int id = rs.ReadInt();
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "failCount");
			int failCount = rs.ReadInt(); //失败次数
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "weight1");
			int weight1 = rs.ReadInt(); //难度系数1
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "weight2");
			int weight2 = rs.ReadInt(); //难度系数2
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "weight3");
			int weight3 = rs.ReadInt(); //难度系数3
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "weight4");
			int weight4 = rs.ReadInt(); //难度系数4
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "maxFailCount");
			int maxFailCount = rs.ReadInt(); //最大失败次数
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "item");
            // A short length, then that many ints; zero gives an empty array.
            arrayLen = rs.ReadShort();
            int[] item = new int[arrayLen]; //发放物品ID集
            for(int i = 0; i < arrayLen; i++){
            	item[i] = rs.ReadInt();
            }
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "itemnum");
            // itemnum has its own length prefix, read independently of the one for item.
            arrayLen = rs.ReadShort();
            int[] itemnum = new int[arrayLen]; //发放物品数量集
            for(int i = 0; i < arrayLen; i++){
            	itemnum[i] = rs.ReadInt();
            }
			realIndex++;
            // An empty-name search discards any columns after itemnum so the next row starts
            // aligned.
            realIndex = checkInvalid(rs, realIndex, "");

			ConfDifficulty conf = new ConfDifficulty(
				 id ,	 failCount ,	 weight1 ,	 weight2 ,	 weight3 ,	 weight4 ,	 maxFailCount ,	 item ,	 itemnum 			);
			// Dictionary.Add throws on a repeated id, so such a row is added to neither
			// collection.
			dic.Add (conf.id, conf);
			array.Add (conf);
		}
	}


}
