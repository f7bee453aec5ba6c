/*
 * Loads the building table stored in the "buildinghuang" text asset of an asset bundle into static
 * storage, one ConfBuildingHuang per row. Load fetches the asset and passes it to Parse. Parse
 * checks the class-name flag, copies the column header into the static name and type lists, then
 * calls Add_BuildingHuang once per row. Each row read uses checkInvalid to line expected fields up
 * with header columns, discarding the values of columns it does not expect. The finished row is
 * stored in dic by id and in array in file order. Parse only appends, so Clear must run before a
 * second load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;
namespace IxroLia{

	[System.Serializable]
	public class ConfBuildingHuang
	{
		/// <summary>
		/// Set only after every row of a correctly flagged file has been read; Clear resets it.
		/// </summary>
		public static bool resLoaded = false;
		/// <summary>
		/// Rows in file order; Parse logs the id of the last element.
		/// </summary>
		public static List<ConfBuildingHuang> array = new List<ConfBuildingHuang>();
		/// <summary>
		/// Holds the same instances as array, keyed by id.
		/// </summary>
		public static Dictionary<int, ConfBuildingHuang> dic = new Dictionary<int, ConfBuildingHuang>();

		//field
		public int id; //建筑id
		public int floor; //楼层
		public int starCost; //消耗金币
		public string icon; //建筑动画
		public string tipIcon; //建筑动画
		public int x; //x坐标
		public int y; //y坐标
		public int index; //渲染序号
		public int[] rewardId; //随机可能的奖品id
		public int[] rewardNum; //随机可能的奖品数量
		public int diamondCost; //替换消耗钻石


		public ConfBuildingHuang() {
		}	
		public ConfBuildingHuang(
			int id,
			int floor,
			int starCost,
			string icon,
			string tipIcon,
			int x,
			int y,
			int index,
			int[] rewardId,
			int[] rewardNum,
			int diamondCost
			) {
			this.id = id;
			this.floor = floor;
			this.starCost = starCost;
			this.icon = icon;
			this.tipIcon = tipIcon;
			this.x = x;
			this.y = y;
			this.index = index;
			this.rewardId = rewardId;
			this.rewardNum = rewardNum;
			this.diamondCost = diamondCost;
		}	

		public static void Load(AssetBundleData data) {
			TextAsset ta = data.getAsset<TextAsset>("buildinghuang");
			Parse (ta);
		}

		static void Parse(TextAsset ta) {
			if (ta == null) {
				Logger.LogError("text asset is null");
				return;
			}
			// Layout read below: an int, the class-name flag string, a short column count, that
			// many name/type string pairs, an int row count, then the rows.
			byte[] datas = ta.bytes;
			ReadStream rs = new ReadStream (datas);
			int ver = rs.ReadInt ();
			string flag = rs.ReadString (true);
			// A mismatched flag returns before any row is read, leaving resLoaded unchanged.
			if (flag != "ConfBuildingHuang") {
				Logger.LogWarn ("invalid file flag" + flag);
				return;
			}
			int headerSize = rs.ReadShort ();
			// The header lists are static and consulted by every row read, so they are rebuilt for
			// each file.
			data_name_list.Clear ();
			data_type_list.Clear ();
			for (int i = 0; i < headerSize; i++) {
				data_name_list.Add (rs.ReadString (true));
				data_type_list.Add (rs.ReadString (true));
			}
			int count = rs.ReadInt ();
			for (int i = 0; i < count; ++i) {
				Add_BuildingHuang (rs);
			}
			resLoaded = true;
			// The guard avoids indexing array[-1] when the file has zero rows.
			if (array.Count > 0) {
				Logger.Log ("data name [" + flag + "] last row id = " + array [array.Count-1].id);
			}
		}

		static bool isArrayType(string type) {
			// Type text holding both brackets, such as "int[]", marks an array column.
			return type.Contains("[") && type.Contains("]");
		}

		static void readInvalid(ReadStream rs, string type) {
			// Matching is by lowercase prefix, so an element type like "int[]" reaches the int
			// branch and checkInvalid can use this for both plain and array columns.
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
			// Walks the header from realIndex, reading and discarding the value of each column
			// whose name differs, and returns the index of the first match. Example: with a header
			// of id, note (string), floor, a search for "floor" from index 1 skips one string and
			// returns 2. With no match it consumes every remaining column and returns
			// data_name_list.Count.
			while (realIndex < data_name_list.Count) {
				if (data_name_list [realIndex] == name) {
					return realIndex;
				}
				string type = data_type_list [realIndex];
				if (isArrayType(data_type_list[realIndex])) {
					// An array value is a short element count followed by its elements.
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

		public static bool GetConfig(int id, out ConfBuildingHuang config){
			// On a miss, TryGetValue leaves config null.
			if (dic.TryGetValue (id, out config)) {
				return true;
			}
			return false;
		}
		public static ConfBuildingHuang Get(int id){
			ConfBuildingHuang conf;
			if (dic.TryGetValue (id, out conf)) {
				return conf;
			}
			return null;
		}
		/// <summary>
		/// Must be called before reloading, because Parse adds to these collections without
		/// emptying them.
		/// </summary>
		public static void Clear(){
			dic.Clear ();
			array.Clear ();
			resLoaded = false;
		}
			
		static void Add_BuildingHuang(ReadStream rs) {
			int arrayLen;
			// realIndex holds the column read last. Starting at -1 makes the first search begin at
			// column 0.
			int realIndex = -1;
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "id");
			int id = rs.ReadInt(); //建筑id
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "floor");
			int floor = rs.ReadInt(); //楼层
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "starCost");
			int starCost = rs.ReadInt(); //消耗金币
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "icon");
			string icon = rs.ReadString(true); //建筑动画
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "tipIcon");
			string tipIcon = rs.ReadString(true); //建筑动画
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "x");
			int x = rs.ReadInt(); //x坐标
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "y");
			int y = rs.ReadInt(); //y坐标
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "index");
			int index = rs.ReadInt(); //渲染序号
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "rewardId");
            // Stored as a short length followed by that many ints; a length of zero yields an
            // empty array.
            arrayLen = rs.ReadShort();
            int[] rewardId = new int[arrayLen]; //随机可能的奖品id
            for(int i = 0; i < arrayLen; i++){
            	rewardId[i] = rs.ReadInt();
            }
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "rewardNum");
            // rewardNum carries its own length prefix, read separately from the one for rewardId.
            arrayLen = rs.ReadShort();
            int[] rewardNum = new int[arrayLen]; //随机可能的奖品数量
            for(int i = 0; i < arrayLen; i++){
            	rewardNum[i] = rs.ReadInt();
            }
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "diamondCost");
			int diamondCost = rs.ReadInt(); //替换消耗钻石
 			realIndex++;
            // Searching for an empty name drains any columns after diamondCost, so the next row
            // starts aligned.
            realIndex = checkInvalid(rs, realIndex, "");

			ConfBuildingHuang conf = new ConfBuildingHuang(
				 id ,	 floor ,	 starCost ,	 icon ,	 tipIcon ,	 x ,	 y ,	 index ,	 rewardId ,	 rewardNum ,	 diamondCost 			);
			// Dictionary.Add throws on a repeated id, so such a row reaches neither collection and
			// the parse stops there.
			dic.Add (conf.id, conf);
			array.Add (conf);
		}
	}


}
