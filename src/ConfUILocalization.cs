/*
 * Reads UI text rows, each with several string columns and two int columns, from a binary text
 * asset into static tables. Load fetches the asset. Parse checks the type token, reads the column
 * name and type header, and then calls Add_UILocalization for each row. Each row read keeps the
 * stream and the header index in step, using checkInvalid to drop columns not read here. Results
 * are kept both in file order in array and by id in dic, which Get and GetConfig query.
 */
namespace IxroLia
{
	using System.Collections.Generic;
	using UnityEngine;
	using Utils;
	using System; 

	[System.Serializable]
	public class ConfUILocalization
	{
		public int id;
		public string name;
		public string path;
		public string value1;
		public string value2;
		public int version;
		public int uiType;
		public string des;

		public ConfUILocalization(){}

		public ConfUILocalization(int id, string name, string path, string value1, string value2, int version, int uiType, string des)
		{
			this.id = id;
			this.name = name;
			this.path = path;
			this.value1 = value1;
			this.value2 = value2;
			this.version = version;
			this.uiType = uiType;
			this.des = des;
		}

		public static void Load(AssetBundleData data)
		{
			TextAsset ta = data.getAsset<TextAsset> ("uilocalization");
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
			// This int is only consumed so the token can be read next.
			int r_version = rs.ReadInt ();
			string token = rs.ReadString (true);
			if (token != "ConfUILocalization") {
				Logger.LogWarn ("invalid file flag" + token);
				return;
			}
			
			// These pairs drive all skipping below. They are rebuilt on each load.
			data_name_list.Clear();
			data_type_list.Clear();
			short name_count = rs.ReadShort();
			for(int i=0;i<name_count;i++)
			{
				data_name_list.Add(rs.ReadString(true));
				data_type_list.Add(rs.ReadString(true));
			}

			// Row count. resLoaded is set after the loop, including when the count is zero.
			int len = rs.ReadInt ();
			for (int i = 0; i < len; i++) {
				Add_UILocalization(rs);
			}
			resLoaded = true;
			if (array.Count > 0)
				Logger.Log ("data name ["+token+"] last row id = " + array[array.Count-1].id);
		}

		private static bool isArrayType(string type)
		{
			// True only when the type text holds both '[' and ']'.
			return (type.Contains("[") && type.Contains("]"));
		}

		private static void readInvalid(ReadStream rs,string type)
		{
			// The type is lower-cased first, so Int and int match alike. An unrecognised type
			// reads nothing.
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
			// Skips columns from realIndex until one is called name, reading each skipped value by
			// type. An array column is a short count followed by that many elements. It returns
			// the index where it stopped, or the header count if the name was never found.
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

		public static bool GetConfig(int id,out ConfUILocalization config){
			if (dic.TryGetValue (id, out config)) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns null for an unknown id, so callers must check the result.
		/// </summary>
		public static ConfUILocalization Get(int id){
			ConfUILocalization config;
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

		private static void Add_UILocalization(ReadStream rs)
		{
		 
			int index = -1;
			// The index starts at -1 and is raised before each search, so the first search begins
			// at column 0 and each later one begins just past the column last matched.
			index ++; index = checkInvalid (rs, index, "id");
			int id = rs.ReadInt();
			index ++; index = checkInvalid (rs, index, "name");
			string name = rs.ReadString(true);
			index ++; index = checkInvalid (rs, index, "path");
			string path = rs.ReadString(true);
			index ++; index = checkInvalid (rs, index, "value1");
			string value1 = rs.ReadString(true);
			index ++; index = checkInvalid (rs, index, "value2");
			string value2 = rs.ReadString(true);
			index ++; index = checkInvalid (rs, index, "version");
			int version = rs.ReadInt();
			index ++; index = checkInvalid (rs, index, "uiType");
			int uiType = rs.ReadInt();
			index ++; index = checkInvalid (rs, index, "des");
			string des = rs.ReadString(true);

			// Consumes whatever columns remain after des, ending at the header's end or at a
			// column with an empty name.
			index ++; index = checkInvalid (rs, index, "");

			ConfUILocalization config = new ConfUILocalization(id,name,path,value1,value2,version,uiType,des);
			// A repeated id throws from Dictionary.Add. Parse adds to the existing tables, so call
			// Clear before parsing the same file again.
			dic.Add (id, config);
			array.Add (config);
	 
		}

		public static bool resLoaded=false;
		public static List<ConfUILocalization> array = new List<ConfUILocalization>();
		public static Dictionary<int, ConfUILocalization> dic= new Dictionary<int, ConfUILocalization>();
		private static List<string> data_name_list = new List<string>();
		private static List<string> data_type_list = new List<string>();
	}
}
