/*
 * Reads turntable rows from a binary text asset into static lookup tables. Load fetches the asset,
 * and Parse checks a leading type token, reads a header of column name and type pairs into shared
 * lists, then calls Add_Turntable once per row. Each row is read by walking the header in step
 * with the byte stream; checkInvalid skips any column this class does not keep. Finished rows go
 * into both array, in file order, and dic, keyed by id. Get and GetConfig look rows up in dic, and
 * Clear empties both.
 */
namespace IxroLia
{
	using System.Collections.Generic;
	using UnityEngine;
	using Utils;
	using System; 

	[System.Serializable]
	public class ConfTurntable
	{
		public int id;
		public string itemName;
		public int itemId;
		public int itemNum;
		public int turntablePosition;
		public int turntableProbability;

		public ConfTurntable(){}

		public ConfTurntable(int id, string itemName, int itemId, int itemNum, int turntablePosition, int turntableProbability)
		{
			this.id = id;
			this.itemName = itemName;
			this.itemId = itemId;
			this.itemNum = itemNum;
			this.turntablePosition = turntablePosition;
			this.turntableProbability = turntableProbability;
		}

		public static void Load(AssetBundleData data)
		{
			TextAsset ta = data.getAsset<TextAsset> ("turntable");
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
			// This int is read only to move the stream past it to the token.
			int r_version = rs.ReadInt ();
			string token = rs.ReadString (true);
			if (token != "ConfTurntable") {
				Logger.LogWarn ("invalid file flag" + token);
				return;
			}
			
			data_name_list.Clear();
			data_type_list.Clear();
			short name_count = rs.ReadShort();
			for(int i=0;i<name_count;i++)
			{
				// These lists are emptied at the start of each header, so a second
				// Parse replaces the first header rather than appending to it.
				data_name_list.Add(rs.ReadString(true));
				data_type_list.Add(rs.ReadString(true));
			}

			// This is the row count. resLoaded is set after the loop even when the count is zero,
			// but it is not set when the asset is null or the token differs.
			int len = rs.ReadInt ();
			for (int i = 0; i < len; i++) {
				Add_Turntable(rs);
			}
			resLoaded = true;
			if (array.Count > 0)
				Logger.Log ("data name ["+token+"] last row id = " + array[array.Count-1].id);
		}

		private static bool isArrayType(string type)
		{
			return (type.Contains("[") && type.Contains("]"));
		}

		private static void readInvalid(ReadStream rs,string type)
		{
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
			// From realIndex on, each column whose name differs is read by its type and thrown
			// away, until the named column or the header's end. With header id, note, itemName,
			// asking for itemName at index 1 drops the note value, stops at 2 and returns 2. If
			// the name is absent, every remaining column is consumed and the header count is
			// returned.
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

		public static bool GetConfig(int id,out ConfTurntable config){
			if (dic.TryGetValue (id, out config)) {
				return true;
			}
			return false;
		}

		public static ConfTurntable Get(int id){
			ConfTurntable config;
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

		private static void Add_Turntable(ReadStream rs)
		{
		 
			int index = -1;
			// index++ moves past the column just matched, so each search starts at the next header
			// entry. The header must list these fields in this order.
			index ++; index = checkInvalid (rs, index, "id");
			int id = rs.ReadInt();
			index ++; index = checkInvalid (rs, index, "itemName");
			string itemName = rs.ReadString(true);
			index ++; index = checkInvalid (rs, index, "itemId");
			int itemId = rs.ReadInt();
			index ++; index = checkInvalid (rs, index, "itemNum");
			int itemNum = rs.ReadInt();
			index ++; index = checkInvalid (rs, index, "turntablePosition");
			int turntablePosition = rs.ReadInt();
			index ++; index = checkInvalid (rs, index, "turntableProbability");
			int turntableProbability = rs.ReadInt();

			// Skips the columns after the last kept field, stopping only at the header's end or at
			// a column with an empty name, so the next row starts at its first column.
			index ++; index = checkInvalid (rs, index, "");

			ConfTurntable config = new ConfTurntable(id,itemName,itemId,itemNum,turntablePosition,turntableProbability);
			// A repeated id makes Dictionary.Add throw. Parse never empties dic or array, so Clear
			// has to run before the same rows are parsed again.
			dic.Add (id, config);
			array.Add (config);
	 
		}

		public static bool resLoaded=false;
		public static List<ConfTurntable> array = new List<ConfTurntable>();
		public static Dictionary<int, ConfTurntable> dic= new Dictionary<int, ConfTurntable>();
		private static List<string> data_name_list = new List<string>();
		private static List<string> data_type_list = new List<string>();
	}
}
