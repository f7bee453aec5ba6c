/*
 * Loads the "lose" table from an asset bundle into static lookups: a list in file order and a
 * dictionary keyed by id. Parse reads a header of column names and types, then reads each row
 * through Add_lose. Add_lose reads the seven known fields in order and uses checkInvalid to skip
 * any columns it does not know. All of this state is static and is only emptied by Clear, so Clear
 * must run before loading again.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace IxroLia
{
	[Serializable]
	public class Conflose
	{
		public static bool resLoaded = false;
		public static List<Conflose> array = new List<Conflose> ();
		public static Dictionary<int, Conflose> dic = new Dictionary<int, Conflose> ();
		static List<string> data_name_list = new List<string> ();
		static List<string> data_type_list = new List<string> ();

		public int id;
		public int costWay;
		public int num;
		public int[] item;
		public int[] itemnum;
		public int adPlay;
		public int adCount;
		public Conflose() { }
		
		public Conflose(int id, int costWay, int num, int[] item, int[] itemnum, int adPlay, int adCount)
		{
			this.id = id; 
			this.costWay = costWay; 
			this.num = num; 
			this.item = item; 
			this.itemnum = itemnum; 
			this.adPlay = adPlay; 
			this.adCount = adCount; 
		}
		
		public static void Load(AssetBundleData data)
		{
			// A missing asset reaches Parse as null, which logs an error and leaves resLoaded
			// false.
			TextAsset ta = data.getAsset<TextAsset>("lose");
			Parse(ta);
		}

		static void Parse(TextAsset ta )
		{
			if (ta == null) {
				Logger.LogError ("text asset is null");
				return;
			}
			
			byte[] buff= ta.bytes;
			Utils.ReadStream rs = new Utils.ReadStream (buff);
			// The leading int is read and discarded; the next string must be the file flag
			// "Conflose", or parsing stops with a warning.
			rs.ReadInt ();
			string fileName = rs.ReadString (true);

			if (fileName != "Conflose") {
				Logger.LogWarn ("invalid file flag" + fileName);
				return;
			}
			// The column count is a short, followed by one name string and one type string per
			// column; these lists drive the skipping in checkInvalid for every row.
			int num = rs.ReadShort ();
			for (int i = 0; i < num; i++) {
				data_name_list.Add (rs.ReadString (true));
				data_type_list.Add (rs.ReadString (true));
			}
			
			int count = rs.ReadInt ();
			for (int i = 0; i < count; i++)
			{
				Add_lose(rs);
			}
			// resLoaded is set only after every row has parsed; a row with a duplicate id throws
			// from dic.Add before this point.
			resLoaded = true;			
			if (array.Count > 0) {
				Logger.Log ("data name [" + fileName + "] last row id = " + array [array.Count - 1].id);
			}
		}
		
		static bool isArrayType(string type)
		{
			// A type counts as an array when it contains both brackets, as in "int[]".
			return  type.Contains ("[") && type.Contains ("]");
		}
		static void readInvalid(Utils.ReadStream rs, string type)
		{
			// Types are matched by lower-case prefix, so each element of an "int[]" column is read
			// as an int, and an unrecognised type reads nothing.
			if (type.ToLower ().StartsWith ("bool")) {
				rs.ReadBool ();
			} else if (type.ToLower ().StartsWith ("byte")) {
				rs.ReadByte ();
			} else if (type.ToLower ().StartsWith ("short")) {
				rs.ReadShort ();
			} else if (type.ToLower ().StartsWith ("int")) {
				rs.ReadInt ();
			} else if (type.ToLower ().StartsWith ("long")) {
				rs.ReadLong ();
			} else if (type.ToLower ().StartsWith ("float")) {
				rs.ReadFloat ();
			} else if (type.ToLower ().StartsWith ("double")) {
				rs.ReadDouble ();
			} else if (type.ToLower ().StartsWith ("string")) {
				rs.ReadString (true);
			}
		}
		
		/// <summary>
		/// Starting at realIndex, reads and discards the value of each column until it reaches the
		/// one named name, then returns that column's index. Example: with columns id, extra:int
		/// and costWay, a call with realIndex 1 and name costWay skips one int for extra and
		/// returns 2, so the next read lands on costWay's value.
		/// </summary>
		static int checkInvalid(Utils.ReadStream rs, int realIndex, string name)
		{
			for (; realIndex < data_name_list.Count; realIndex++) {
				if( data_name_list[realIndex] == name)
					return realIndex;
				string type = data_type_list[realIndex];
				if (isArrayType (data_type_list [realIndex])) {
					// Array columns carry a short length before their elements.
					int len = rs.ReadShort ();
					for (int i = 0; i < len; i++) {
						readInvalid (rs, type);
					}
				} else {
					readInvalid (rs, type);
				}
			}
			return realIndex;
		}
		
		public static bool GetConfig(int id, out Conflose config)
		{
			if(dic.TryGetValue (id, out config))
			{
				return true;
			}
			return false;
		}
		public static Conflose Get(int id)
		{
			Conflose ret;
			if (dic.TryGetValue (id, out ret)) {
				return ret;
			}
			return null;
		}
		public static void Clear()
		{
			dic.Clear ();
			array.Clear ();
			data_name_list.Clear ();
			data_type_list.Clear ();
			resLoaded = false;
		}
		private static void Add_lose(Utils.ReadStream rs)
		{
            int arrLen;

            // index tracks the column position: each field advances it by one, and checkInvalid
            // then moves it past any unknown columns.
            int index = -1;

			// field id:int
			index++; index = checkInvalid(rs, index, "id");
			int id= rs.ReadInt();

			// field costWay:int
			index++; index = checkInvalid(rs, index, "costWay");
			int costWay= rs.ReadInt();

			// field num:int
			index++; index = checkInvalid(rs, index, "num");
			int num= rs.ReadInt();

			// field item:int[]
			index++; index = checkInvalid(rs, index, "item");
			// Array fields are stored as a short length followed by that many ints.
			arrLen = (int)rs.ReadShort();
			int[] item= new int[arrLen];
			for (int i = 0; i < arrLen; i++) { 
				item[i] = rs.ReadInt();
			}

			// field itemnum:int[]
			index++; index = checkInvalid(rs, index, "itemnum");
			arrLen = (int)rs.ReadShort();
			int[] itemnum= new int[arrLen];
			for (int i = 0; i < arrLen; i++) { 
				itemnum[i] = rs.ReadInt();
			}

			// field adPlay:int
			index++; index = checkInvalid(rs, index, "adPlay");
			int adPlay= rs.ReadInt();

			// field adCount:int
			index++; index = checkInvalid(rs, index, "adCount");
			int adCount= rs.ReadInt();
			// Passes the columns after adCount through checkInvalid, so that unknown trailing
			// columns are consumed and the stream sits at the start of the next row.
			index++; index = checkInvalid(rs, index, "");

			Conflose data = new Conflose(id, costWay, num, item, itemnum, adPlay, adCount);
			
			// Dictionary.Add throws on a duplicate id, which stops the load.
			dic.Add (id, data);
			array.Add (data);
		}
	}
}
