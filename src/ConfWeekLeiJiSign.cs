/*
 * Reads weekly sign-in reward rows, each an id, an item id and an amount, from a binary text asset
 * into static tables. Load fetches the asset, and Parse checks the type token, stores the column
 * header, and calls Add_WeekLeiJiSign for every row. Each row read uses the header to skip columns
 * it does not keep, then stores the row in array, in file order, and in dic, by id. Get and
 * GetConfig query dic, and Clear empties both tables.
 */
namespace IxroLia
{
	using System.Collections.Generic;
	using UnityEngine;
	using Utils;
	using System; 

	[System.Serializable]
	public class ConfWeekLeiJiSign
	{
		public int id;
		public int awardItemId;
		public int awardAmount;

		public ConfWeekLeiJiSign(){}

		public ConfWeekLeiJiSign(int id, int awardItemId, int awardAmount)
		{
			this.id = id;
			this.awardItemId = awardItemId;
			this.awardAmount = awardAmount;
		}

		public static void Load(AssetBundleData data)
		{
			TextAsset ta = data.getAsset<TextAsset> ("weekleijisign");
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
			// This int is read only so the token comes next.
			int r_version = rs.ReadInt ();
			string token = rs.ReadString (true);
			if (token != "ConfWeekLeiJiSign") {
				Logger.LogWarn ("invalid file flag" + token);
				return;
			}
			
			// The header fixes the column order. The name and type lists are emptied first, so a
			// reload replaces them.
			data_name_list.Clear();
			data_type_list.Clear();
			short name_count = rs.ReadShort();
			for(int i=0;i<name_count;i++)
			{
				data_name_list.Add(rs.ReadString(true));
				data_type_list.Add(rs.ReadString(true));
			}

			// Row count. resLoaded is set after the loop, even for zero rows.
			int len = rs.ReadInt ();
			for (int i = 0; i < len; i++) {
				Add_WeekLeiJiSign(rs);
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
			// Reads and throws away each column from realIndex that is not called name, using its
			// stored type. An array column is a short count followed by that many elements. It
			// returns the matching index, or the header count if the name is absent.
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
		/// Leaves config null and returns false for an unknown id.
		/// </summary>
		public static bool GetConfig(int id,out ConfWeekLeiJiSign config){
			if (dic.TryGetValue (id, out config)) {
				return true;
			}
			return false;
		}

		public static ConfWeekLeiJiSign Get(int id){
			ConfWeekLeiJiSign config;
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

		private static void Add_WeekLeiJiSign(ReadStream rs)
		{
		 
			int index = -1;
			// Raising index before each search starts it just past the last matched column, so the
			// header must list id, awardItemId and awardAmount in this order.
			index ++; index = checkInvalid (rs, index, "id");
			int id = rs.ReadInt();
			index ++; index = checkInvalid (rs, index, "awardItemId");
			int awardItemId = rs.ReadInt();
			index ++; index = checkInvalid (rs, index, "awardAmount");
			int awardAmount = rs.ReadInt();

			// Skips any columns left after awardAmount, up to the header's end or a column with an
			// empty name.
			index ++; index = checkInvalid (rs, index, "");

			ConfWeekLeiJiSign config = new ConfWeekLeiJiSign(id,awardItemId,awardAmount);
			// A repeated id makes Dictionary.Add throw. Rows from an earlier Parse stay unless
			// Clear runs first.
			dic.Add (id, config);
			array.Add (config);
	 
		}

		/// <summary>
		/// Set only by a successful Parse and reset by Clear.
		/// </summary>
		public static bool resLoaded=false;
		public static List<ConfWeekLeiJiSign> array = new List<ConfWeekLeiJiSign>();
		public static Dictionary<int, ConfWeekLeiJiSign> dic= new Dictionary<int, ConfWeekLeiJiSign>();
		private static List<string> data_name_list = new List<string>();
		private static List<string> data_type_list = new List<string>();
	}
}
