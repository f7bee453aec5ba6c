/*
 * Reads tutorial step rows, several of which hold int arrays, from a binary text asset into static
 * tables. Load fetches the asset, and Parse checks the type token, stores the header's column
 * names and types, then calls Add_Tutorials for each row. Add_Tutorials reads the fields in a
 * fixed order and uses checkInvalid with the stored header to skip any extra columns between them.
 * Rows end up in array, in file order, and in dic by id. Get, GetConfig and Clear work on those
 * two collections.
 */
namespace IxroLia
{
	using System.Collections.Generic;
	using UnityEngine;
	using Utils;
	using System; 

	[System.Serializable]
	public class ConfTutorials
	{
		public int id;
		public int[] highLightCell;
		public int[] noClickedCell;
		public string comment0;
		public int[] dialogCell0;
		public int[] fingureCell;

		public ConfTutorials(){}

		public ConfTutorials(int id, int[] highLightCell, int[] noClickedCell, string comment0, int[] dialogCell0, int[] fingureCell)
		{
			this.id = id;
			this.highLightCell = highLightCell;
			this.noClickedCell = noClickedCell;
			this.comment0 = comment0;
			this.dialogCell0 = dialogCell0;
			this.fingureCell = fingureCell;
		}

		public static void Load(AssetBundleData data)
		{
			TextAsset ta = data.getAsset<TextAsset> ("tutorials");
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
			// Read only to reach the token that follows.
			int r_version = rs.ReadInt ();
			string token = rs.ReadString (true);
			if (token != "ConfTutorials") {
				Logger.LogWarn ("invalid file flag" + token);
				return;
			}
			
			// Column names and types as pairs, in row order. The lists are cleared first, so
			// parsing again does not add duplicates.
			data_name_list.Clear();
			data_type_list.Clear();
			short name_count = rs.ReadShort();
			for(int i=0;i<name_count;i++)
			{
				data_name_list.Add(rs.ReadString(true));
				data_type_list.Add(rs.ReadString(true));
			}

			// Number of rows. resLoaded becomes true after the loop, even for zero rows.
			int len = rs.ReadInt ();
			for (int i = 0; i < len; i++) {
				Add_Tutorials(rs);
			}
			resLoaded = true;
			if (array.Count > 0)
				Logger.Log ("data name ["+token+"] last row id = " + array[array.Count-1].id);
		}

		private static bool isArrayType(string type)
		{
			// A type counts as an array when it contains both brackets, such as int[]. Such a
			// column is stored as a short count followed by that many elements.
			return (type.Contains("[") && type.Contains("]"));
		}

		private static void readInvalid(ReadStream rs,string type)
		{
			// Matches the lower-cased prefix, so each element of an int[] column is read as one
			// int. A type matching none of these prefixes consumes no bytes.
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
			// Reads and discards every column from realIndex on until it reaches the one called
			// name or the header's end, and returns that index. With header id, tag,
			// highLightCell, a search for highLightCell from 1 reads tag by its type, then returns
			// 2.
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
		/// When the id is missing, config is left null and false is returned.
		/// </summary>
		public static bool GetConfig(int id,out ConfTutorials config){
			if (dic.TryGetValue (id, out config)) {
				return true;
			}
			return false;
		}

		public static ConfTutorials Get(int id){
			ConfTutorials config;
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

		private static void Add_Tutorials(ReadStream rs)
		{
		 	int array_len;
			int index = -1;
			// Each index++ moves past the column just matched. The next search then starts one
			// entry later, so the header must keep these fields in this order.
			index ++; index = checkInvalid (rs, index, "id");
			int id = rs.ReadInt();
			index ++; index = checkInvalid (rs, index, "highLightCell");
			// Array fields are a short count followed by that many ints. A count of 3 reads 12
			// more bytes if ReadInt reads four. A negative count makes new int[] throw
			// OverflowException.
			array_len = rs.ReadShort();
			int[] highLightCell = new int[array_len];
			for(int i_highLightCell = 0; i_highLightCell<array_len; i_highLightCell++)
				highLightCell[i_highLightCell] = rs.ReadInt();
			
			index ++; index = checkInvalid (rs, index, "noClickedCell");
			array_len = rs.ReadShort();
			int[] noClickedCell = new int[array_len];
			for(int i_noClickedCell = 0; i_noClickedCell<array_len; i_noClickedCell++)
				noClickedCell[i_noClickedCell] = rs.ReadInt();
			
			index ++; index = checkInvalid (rs, index, "comment0");
			string comment0 = rs.ReadString(true);
			index ++; index = checkInvalid (rs, index, "dialogCell0");
			array_len = rs.ReadShort();
			int[] dialogCell0 = new int[array_len];
			for(int i_dialogCell0 = 0; i_dialogCell0<array_len; i_dialogCell0++)
				dialogCell0[i_dialogCell0] = rs.ReadInt();
			
			index ++; index = checkInvalid (rs, index, "fingureCell");
			array_len = rs.ReadShort();
			int[] fingureCell = new int[array_len];
			for(int i_fingureCell = 0; i_fingureCell<array_len; i_fingureCell++)
				fingureCell[i_fingureCell] = rs.ReadInt();
			

			// Drops any trailing columns up to the header's end or a column with an empty name, so
			// the next row starts aligned.
			index ++; index = checkInvalid (rs, index, "");

			ConfTutorials config = new ConfTutorials(id,highLightCell,noClickedCell,comment0,dialogCell0,fingureCell);
			// Dictionary.Add throws on a repeated id. Parse does not clear dic or array, so Clear
			// must come first before a reload.
			dic.Add (id, config);
			array.Add (config);
	 
		}

		public static bool resLoaded=false;
		public static List<ConfTutorials> array = new List<ConfTutorials>();
		public static Dictionary<int, ConfTutorials> dic= new Dictionary<int, ConfTutorials>();
		private static List<string> data_name_list = new List<string>();
		private static List<string> data_type_list = new List<string>();
	}
}
