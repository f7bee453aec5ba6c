/*
 * Loads the "city" text asset of an asset bundle into ConfCity rows in static storage. Load gives
 * the asset to Parse. Parse validates the flag, records the column header, and calls Add_City for
 * each row. Add_City reads an int id and a string name, with checkInvalid skipping unknown
 * columns, then stores the row by id in dic and in file order in array. Clear must be called
 * before reloading.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;
namespace IxroLia{

	[System.Serializable]
	public class ConfCity
	{
		/// <summary>
		/// Stays false if the asset is null or its flag does not match.
		/// </summary>
		public static bool resLoaded = false;
		public static List<ConfCity> array = new List<ConfCity>();
		public static Dictionary<int, ConfCity> dic = new Dictionary<int, ConfCity>();

		//field
		public int id; //城市ID
		public string name; //名称


		public ConfCity() {
		}	
		public ConfCity(
			int id,
			string name
			) {
			this.id = id;
			this.name = name;
		}	

		public static void Load(AssetBundleData data) {
			TextAsset ta = data.getAsset<TextAsset>("city");
			Parse (ta);
		}

		static void Parse(TextAsset ta) {
			if (ta == null) {
				Logger.LogError("text asset is null");
				return;
			}
			byte[] datas = ta.bytes;
			ReadStream rs = new ReadStream (datas);
			int ver = rs.ReadInt ();
			string flag = rs.ReadString (true);
			// The flag must be exactly the class name; otherwise no rows are read.
			if (flag != "ConfCity") {
				Logger.LogWarn ("invalid file flag" + flag);
				return;
			}
			int headerSize = rs.ReadShort ();
			// The static header lists are reset so that one file's columns never mix with
			// another's.
			data_name_list.Clear ();
			data_type_list.Clear ();
			for (int i = 0; i < headerSize; i++) {
				data_name_list.Add (rs.ReadString (true));
				data_type_list.Add (rs.ReadString (true));
			}
			int count = rs.ReadInt ();
			for (int i = 0; i < count; ++i) {
				Add_City (rs);
			}
			resLoaded = true;
			// Logs only when at least one row exists, avoiding array[-1].
			if (array.Count > 0) {
				Logger.Log ("data name [" + flag + "] last row id = " + array [array.Count-1].id);
			}
		}

		static bool isArrayType(string type) {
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
			// Returns the index of the wanted column after discarding the values of earlier
			// unmatched ones, or the header count if the name never appears.
			while (realIndex < data_name_list.Count) {
				if (data_name_list [realIndex] == name) {
					return realIndex;
				}
				string type = data_type_list [realIndex];
				// An array column holds a short count, then that many elements.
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

		public static bool GetConfig(int id, out ConfCity config){
			if (dic.TryGetValue (id, out config)) {
				return true;
			}
			return false;
		}
		public static ConfCity Get(int id){
			ConfCity conf;
			if (dic.TryGetValue (id, out conf)) {
				return conf;
			}
			// Null marks an id absent from dic.
			return null;
		}
		public static void Clear(){
			dic.Clear ();
			array.Clear ();
			resLoaded = false;
		}
			
		static void Add_City(ReadStream rs) {
			// Each increment moves the search past the column just matched.
			int realIndex = -1;
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "id");
			int id = rs.ReadInt(); //城市ID
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "name");
			string name = rs.ReadString(true); //名称
			realIndex++;
            // Searching for an empty name drains columns after name so the next row begins
            // aligned.
            realIndex = checkInvalid(rs, realIndex, "");

			ConfCity conf = new ConfCity(
				 id ,	 name 			);
			// A repeated id makes Add throw before array.Add, so that row is stored nowhere.
			dic.Add (conf.id, conf);
			array.Add (conf);
		}
	}


}
