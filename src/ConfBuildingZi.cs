/*
 * Fills static storage with ConfBuildingZi rows parsed from the "buildingzi" text asset of an
 * asset bundle. Load fetches the asset for Parse. Parse validates the class-name flag, records the
 * column header in the static name and type lists, and calls Add_BuildingZi for each row.
 * Add_BuildingZi asks checkInvalid to align each expected field with its header column, skipping
 * unknown columns, and adds the row to dic and array. Get and GetConfig read dic. Clear empties
 * both collections and must precede a reload.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;
namespace IxroLia{

	[System.Serializable]
	public class ConfBuildingZi
	{
		/// <summary>
		/// Becomes true only when a flagged file has been read to its last row.
		/// </summary>
		public static bool resLoaded = false;
		/// <summary>
		/// Keeps file order; dic holds the same instances keyed by id.
		/// </summary>
		public static List<ConfBuildingZi> array = new List<ConfBuildingZi>();
		public static Dictionary<int, ConfBuildingZi> dic = new Dictionary<int, ConfBuildingZi>();

		//field
		public int id; //建筑id
		public int floor; //楼层
		public int starCost; //消耗金币
		public string icon; //建筑动画
		public int type; //建筑类型
		public int x; //x坐标
		public int y; //y坐标
		public int iconX; //x坐标
		public int iconY; //y坐标
		public int index; //渲染序号


		public ConfBuildingZi() {
		}	
		public ConfBuildingZi(
			int id,
			int floor,
			int starCost,
			string icon,
			int type,
			int x,
			int y,
			int iconX,
			int iconY,
			int index
			) {
			this.id = id;
			this.floor = floor;
			this.starCost = starCost;
			this.icon = icon;
			this.type = type;
			this.x = x;
			this.y = y;
			this.iconX = iconX;
			this.iconY = iconY;
			this.index = index;
		}	

		public static void Load(AssetBundleData data) {
			TextAsset ta = data.getAsset<TextAsset>("buildingzi");
			Parse (ta);
		}

		static void Parse(TextAsset ta) {
			// A missing asset is logged and leaves every collection untouched.
			if (ta == null) {
				Logger.LogError("text asset is null");
				return;
			}
			byte[] datas = ta.bytes;
			ReadStream rs = new ReadStream (datas);
			// The leading int must be consumed so that the flag string after it is read from the
			// right position.
			int ver = rs.ReadInt ();
			string flag = rs.ReadString (true);
			if (flag != "ConfBuildingZi") {
				Logger.LogWarn ("invalid file flag" + flag);
				return;
			}
			// Each header entry is two strings: a column name, then its type text.
			int headerSize = rs.ReadShort ();
			data_name_list.Clear ();
			data_type_list.Clear ();
			for (int i = 0; i < headerSize; i++) {
				data_name_list.Add (rs.ReadString (true));
				data_type_list.Add (rs.ReadString (true));
			}
			// Each row's values follow the header's column order.
			int count = rs.ReadInt ();
			for (int i = 0; i < count; ++i) {
				Add_BuildingZi (rs);
			}
			resLoaded = true;
			if (array.Count > 0) {
				Logger.Log ("data name [" + flag + "] last row id = " + array [array.Count-1].id);
			}
		}

		static bool isArrayType(string type) {
			return type.Contains("[") && type.Contains("]");
		}

		static void readInvalid(ReadStream rs, string type) {
			// The lowercase prefix test lets "Int" and "int[]" both read one int here.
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
			// Consumes the values of header columns that come before the wanted name and returns
			// its column index. If the name is absent, every remaining column is consumed and the
			// header count is returned.
			while (realIndex < data_name_list.Count) {
				if (data_name_list [realIndex] == name) {
					return realIndex;
				}
				string type = data_type_list [realIndex];
				// For an array column, the short count is read once and readInvalid reads each
				// element by the same type text.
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

		public static bool GetConfig(int id, out ConfBuildingZi config){
			// On a miss, TryGetValue sets config to null and false is returned.
			if (dic.TryGetValue (id, out config)) {
				return true;
			}
			return false;
		}
		public static ConfBuildingZi Get(int id){
			ConfBuildingZi conf;
			if (dic.TryGetValue (id, out conf)) {
				return conf;
			}
			return null;
		}
		public static void Clear(){
			dic.Clear ();
			array.Clear ();
			resLoaded = false;
		}
			
		static void Add_BuildingZi(ReadStream rs) {
			// Incrementing before each search starts the scan just past the column matched last.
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
            realIndex = checkInvalid(rs, realIndex, "type");
			int type = rs.ReadInt(); //建筑类型
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "x");
			int x = rs.ReadInt(); //x坐标
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "y");
			int y = rs.ReadInt(); //y坐标
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "iconX");
			int iconX = rs.ReadInt(); //x坐标
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "iconY");
			int iconY = rs.ReadInt(); //y坐标
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "index");
			int index = rs.ReadInt(); //渲染序号
			realIndex++;
            // The empty-name search consumes any columns placed after index, leaving the stream at
            // the next row.
            realIndex = checkInvalid(rs, realIndex, "");

			ConfBuildingZi conf = new ConfBuildingZi(
				 id ,	 floor ,	 starCost ,	 icon ,	 type ,	 x ,	 y ,	 iconX ,	 iconY ,	 index 			);
			// A repeated id makes Dictionary.Add throw, ending the parse with this row in neither
			// collection.
			dic.Add (conf.id, conf);
			array.Add (conf);
		}
	}


}
