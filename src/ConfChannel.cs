/*
 * Reads the "channel" text asset from an asset bundle into ConfChannel rows kept in static
 * collections. Load passes the asset to Parse. Parse checks the flag, stores the column header in
 * the static lists, and calls Add_Channel for each row. Add_Channel reads an int id and two
 * strings, using checkInvalid to skip columns it does not expect. The row is then added to dic and
 * array. Clear must run before loading again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;
namespace IxroLia{

	[System.Serializable]
	public class ConfChannel
	{
		/// <summary>
		/// True only after a correctly flagged file has been fully read.
		/// </summary>
		public static bool resLoaded = false;
		public static List<ConfChannel> array = new List<ConfChannel>();
		/// <summary>
		/// Keyed by id; Get and GetConfig consult only this.
		/// </summary>
		public static Dictionary<int, ConfChannel> dic = new Dictionary<int, ConfChannel>();

		//field
		public int id;
		public string channel; //渠道名字
		public string channelId; //渠道Id


		public ConfChannel() {
		}	
		public ConfChannel(
			int id,
			string channel,
			string channelId
			) {
			this.id = id;
			this.channel = channel;
			this.channelId = channelId;
		}	

		public static void Load(AssetBundleData data) {
			TextAsset ta = data.getAsset<TextAsset>("channel");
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
			// A wrong flag logs a warning and leaves resLoaded as it was.
			if (flag != "ConfChannel") {
				Logger.LogWarn ("invalid file flag" + flag);
				return;
			}
			// Column names and types are read in pairs, name first.
			int headerSize = rs.ReadShort ();
			data_name_list.Clear ();
			data_type_list.Clear ();
			for (int i = 0; i < headerSize; i++) {
				data_name_list.Add (rs.ReadString (true));
				data_type_list.Add (rs.ReadString (true));
			}
			int count = rs.ReadInt ();
			for (int i = 0; i < count; ++i) {
				Add_Channel (rs);
			}
			resLoaded = true;
			// Skipped for an empty table, since array[-1] would throw.
			if (array.Count > 0) {
				Logger.Log ("data name [" + flag + "] last row id = " + array [array.Count-1].id);
			}
		}

		static bool isArrayType(string type) {
			return type.Contains("[") && type.Contains("]");
		}

		static void readInvalid(ReadStream rs, string type) {
			// Type text is matched by lowercase prefix, so array element types use the same
			// branches.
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
			// Discards each header column value until the wanted name is found and returns its
			// index. An absent name consumes the remaining columns and returns the header count.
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

		public static bool GetConfig(int id, out ConfChannel config){
			if (dic.TryGetValue (id, out config)) {
				return true;
			}
			return false;
		}
		public static ConfChannel Get(int id){
			ConfChannel conf;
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
			
		static void Add_Channel(ReadStream rs) {
			// Starts at -1 so the first increment searches from column 0.
			int realIndex = -1;
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "id");
			int id = rs.ReadInt();
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "channel");
			string channel = rs.ReadString(true); //渠道名字
			realIndex++;
            realIndex = checkInvalid(rs, realIndex, "channelId");
			string channelId = rs.ReadString(true); //渠道Id
			realIndex++;
            // An empty-name search consumes any columns after channelId, keeping the next row
            // aligned.
            realIndex = checkInvalid(rs, realIndex, "");

			ConfChannel conf = new ConfChannel(
				 id ,	 channel ,	 channelId 			);
			// Dictionary.Add throws on a repeated id, so a duplicate row is added to neither
			// collection.
			dic.Add (conf.id, conf);
			array.Add (conf);
		}
	}


}
