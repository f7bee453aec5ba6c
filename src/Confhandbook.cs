/*
 * Reads handbook rows of five int columns from a binary text asset into static tables. Load
 * fetches the asset, and Parse checks the type token, reads the column name and type header, then
 * calls Add_handbook for each row. Add_handbook reads its fields in a fixed order, and
 * checkInvalid reads past any extra columns the header lists. Each row is added both to array, in
 * file order, and to dic, under its id. Get and GetConfig read dic.
 */
namespace IxroLia
{
	using System.Collections.Generic;
	using UnityEngine;
	using Utils;
	using System; 

	[System.Serializable]
	public class Confhandbook
	{
		public int id;
		public int typeid;
		public int itemid;
		public int sort;
		public int unlock;

		public Confhandbook(){}

		public Confhandbook(int id, int typeid, int itemid, int sort, int unlock)
		{
			this.id = id;
			this.typeid = typeid;
			this.itemid = itemid;
			this.sort = sort;
			this.unlock = unlock;
		}

		public static void Load(AssetBundleData data)
		{
			TextAsset ta = data.getAsset<TextAsset> ("handbook");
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
			// Consumed only to reach the token.
			int r_version = rs.ReadInt ();
			string token = rs.ReadString (true);
			if (token != "Confhandbook") {
				Logger.LogWarn ("invalid file flag" + token);
				return;
			}
			
			// The name and type pairs decide how unread columns are skipped. They are replaced on
			// every parse.
			data_name_list.Clear();
			data_type_list.Clear();
			short name_count = rs.ReadShort();
			for(int i=0;i<name_count;i++)
			{
				data_name_list.Add(rs.ReadString(true));
				data_type_list.Add(rs.ReadString(true));
			}

			int len = rs.ReadInt ();
			for (int i = 0; i < len; i++) {
				Add_handbook(rs);
			}
			// Set even when the file has zero rows, but not on an early return.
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
			// Chooses the read by lower-cased prefix. A type with none of these prefixes consumes
			// nothing.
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
			// From realIndex, reads past each column not called name, with array types read as a
			// short count plus that many elements. For header id, note, typeid, a search for
			// typeid from 1 reads note, then returns 2.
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

		public static bool GetConfig(int id,out Confhandbook config){
			if (dic.TryGetValue (id, out config)) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns null when the id is not in dic.
		/// </summary>
		public static Confhandbook Get(int id){
			Confhandbook config;
			if (dic.TryGetValue (id, out config)) {
				return config;
			}
			return null;
		}

		/// <summary>
		/// Leaves the header lists alone, since the next Parse rebuilds them.
		/// </summary>
		public static void Clear()
		{
			dic.Clear ();
			array.Clear();
			resLoaded=false;
		}

		private static void Add_handbook(ReadStream rs)
		{
		 
			int index = -1;
			// Each index++ moves past the column just matched, so the header must give these
			// fields in this order.
			index ++; index = checkInvalid (rs, index, "id");
			int id = rs.ReadInt();
			index ++; index = checkInvalid (rs, index, "typeid");
			int typeid = rs.ReadInt();
			index ++; index = checkInvalid (rs, index, "itemid");
			int itemid = rs.ReadInt();
			index ++; index = checkInvalid (rs, index, "sort");
			int sort = rs.ReadInt();
			index ++; index = checkInvalid (rs, index, "unlock");
			int unlock = rs.ReadInt();

			// Consumes columns after unlock, up to the header's end or a column with an empty
			// name, so the next row starts aligned.
			index ++; index = checkInvalid (rs, index, "");

			Confhandbook config = new Confhandbook(id,typeid,itemid,sort,unlock);
			// Dictionary.Add throws on a repeated id. Call Clear before parsing again.
			dic.Add (id, config);
			array.Add (config);
	 
		}

		public static bool resLoaded=false;
		public static List<Confhandbook> array = new List<Confhandbook>();
		public static Dictionary<int, Confhandbook> dic= new Dictionary<int, Confhandbook>();
		private static List<string> data_name_list = new List<string>();
		private static List<string> data_type_list = new List<string>();
	}
}
