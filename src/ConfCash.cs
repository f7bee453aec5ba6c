/*
 * Parses the "cash" text asset from an asset bundle into ConfCash rows held in static collections.
 * Load hands the asset to Parse. Parse verifies the flag, reads the column header into the static
 * lists, and calls Add_Cash per row. Add_Cash reads its known fields in fixed order and uses
 * checkInvalid to skip any extra header columns. Lookups go through dic by id. Clear has to be
 * called before parsing again, because rows are only ever appended.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;
namespace IxroLia{

	[System.Serializable]
	public class ConfCash
	{
		/// <summary>
		/// Left false when the asset is null or its flag does not match.
		/// </summary>
		public static bool resLoaded = false;
		public static List<ConfCash> array = new List<ConfCash>();
		public static Dictionary<int, ConfCash> dic = new Dictionary<int, ConfCash>();

		//field
		public int id;
		public string name; //套餐名
		public int stageOpen; //解锁章节
		public int money; //套餐金额
		public int limitTimes; //购买次数
		public int percent; //折扣


		public ConfCash() {
		}	
		public ConfCash(
			int id,
			string name,
			int stageOpen,
			int money,
			int limitTimes,
			int percent
			) {
			this.id = id;
			this.name = name;
			this.stageOpen = stageOpen;
			this.money = money;
			this.limitTimes = limitTimes;
			this.percent = percent;
		}	

		public static void Load(AssetBundleData data) {
			TextAsset ta = data.getAsset<TextAsset>("cash");
			Parse (ta);
		}

		static void Parse(TextAsset ta) {
			// A null asset logs an error and returns without touching any collection.
			if (ta == null) {
				Logger.LogError("text asset is null");
				return;
			}
			byte[] datas = ta.bytes;
			ReadStream rs = new ReadStream (datas);
			int ver = rs.ReadInt ();
			string flag = rs.ReadString (true);
			// The flag must equal the class name exactly, or nothing is read.
			if (flag != "ConfCash") {
				Logger.LogWarn ("invalid file flag" + flag);
				return;
			}
			// The header count is a short; the row count after the name/type pairs is an int.
			int headerSize = rs.ReadShort ();
			// Cleared because the lists are static and would otherwise keep the previous file's
			// header.
			data_name_list.Clear ();
			data_type_list.Clear ();
			for (int i = 0; i < headerSize; i++) {
				data_name_list.Add (rs.ReadString (true));
				data_type_list.Add (rs.ReadString (true));
			}
			int count = rs.ReadInt ();
			for (int i = 0; i < count; ++i) {
				Add_Cash (rs);
			}
			resLoaded = true;
			if (array.Count > 0) {
				Logger.Log ("data name [" + flag + "] last row id = " + array [array.Count-1].id);
			}
		}

		static bool isArrayType(string type) {
			// Both brackets must appear for a column to be read as length-prefixed.
			return type.Contains("[") && type.Contains("]");
		}

		static void readInvalid(ReadStream rs, string type) {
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
			// Example: with a header of id, tag (int[]), name, calling checkInvalid(rs, 1, "name")
			// reads tag's short count n and n ints, then returns 2.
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

		public static bool GetConfig(int id, out ConfCash config){
			if (dic.TryGetValue (id, out config)) {
				return true;
			}
			return false;
		}
		/// <summary>
		/// Returns null for an unknown id, so callers must check before use.
		/// </summary>
		public static ConfCash Get(int id){
			ConfCash conf;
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
			
		static void Add_Cash(ReadStream rs) {
			// Each field search starts one column past the previous match, beginning at 0.
			int realIndex = -1;
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "id");
			int id = rs.ReadInt();
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "name");
			string name = rs.ReadString(true); //套餐名
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "stageOpen");
			int stageOpen = rs.ReadInt(); //解锁章节
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "money");
			int money = rs.ReadInt(); //套餐金额
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "limitTimes");
			int limitTimes = rs.ReadInt(); //购买次数
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "percent");
			int percent = rs.ReadInt(); //折扣
			realIndex++;
            // The closing search for an empty name skips trailing columns after percent so the
            // next row starts aligned.
            realIndex = checkInvalid(rs, realIndex, "");

			ConfCash conf = new ConfCash(
				 id ,	 name ,	 stageOpen ,	 money ,	 limitTimes ,	 percent 			);
			// A duplicate id throws here, before array.Add, so that row lands in neither
			// collection.
			dic.Add (conf.id, conf);
			array.Add (conf);
		}
	}


}
