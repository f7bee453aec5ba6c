/*
 * Reads the anti-addiction time-limit table from the anticheating text asset. Parse checks the
 * ConfAntiCheating tag, appends the column header to data_name_list and data_type_list, and then
 * calls Add_AntiCheating per row. Add_AntiCheating reads id, type, relatedId, minValue, maxValue
 * and flag in header order, skipping other columns via checkInvalid. Get and GetConfig look up dic
 * by id. Clear empties the lookups and the header, and resets resLoaded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Utils;


namespace IxroLia
{
	/// <summary>
	/// 防沉迷时段限制
	/// </summary>
	[Serializable]
	public class ConfAntiCheating
	{
		public int		id;		/// 防沉迷时段限制表ID<ID>
		public int		type;		/// 限制类型<INT>
		public string		relatedId;		/// 关联的字段ID<STRING[~20]>
		public int		minValue;		/// 最小值<INT>
		public int		maxValue;		/// 最大值<INT>
		public bool		flag;		/// 防沉迷开关<BOOL>

		public ConfAntiCheating(){}
		public ConfAntiCheating( 
			int		id ,		
			int		type ,		
			string		relatedId ,		
			int		minValue ,		
			int		maxValue ,		
			bool		flag )		
		{
			this.id = id;
			this.type = type;
			this.relatedId = relatedId;
			this.minValue = minValue;
			this.maxValue = maxValue;
			this.flag = flag;
		}

		public static void Load(AssetBundleData data)
		{
			TextAsset ta =  data.getAsset<TextAsset>("anticheating");
			Parse(ta);
		}

		private static void Parse(TextAsset ta)
		{
			if(ta == null)
			{
				Logger.LogError("text asset is null");
				return;
			}

			byte[] byteAr = ta.bytes;
			ReadStream rs = new ReadStream(byteAr);
			int file_ver = rs.ReadInt();
			string file_flag = rs.ReadString(true);
			if( file_flag != "ConfAntiCheating")
			{
				Logger.LogWarn("invalid file flag" + file_flag);
				return;
			}

			// The header is a short count of name and type string pairs. Parse appends these to
			// whatever the lists already hold.
			int count = rs.ReadShort();
			for (int i = 0; i < count; i++)
			{
				data_name_list.Add(rs.ReadString(true));
				data_type_list.Add(rs.ReadString(true));
			}

			// Rows have no length prefix, so each row read must consume exactly its columns for
			// the next row to line up.
			int allRowCount = rs.ReadInt();
			for (int i = 0; i < allRowCount; i++)
				Add_AntiCheating(rs);
			
			resLoaded = true;

			if(array.Count > 0)
				Logger.Log("data name [" + file_flag + "] last row id = "+ array[array.Count-1].id);
		}

		private static bool isArrayType(string type)
		{
			return type.Contains("[") && type.Contains("]");
		}

		private static void readInvalid(ReadStream rs, string type)
		{
			// The prefix test runs on the lowercased type, so INT and int are read the same way.
			// An unrecognised type reads nothing.
			if (type.ToLower().StartsWith("bool"))
				rs.ReadBool();
			else if (type.ToLower().StartsWith("byte"))
				rs.ReadByte();
			else if (type.ToLower().StartsWith("short"))
				rs.ReadShort();
			else if (type.ToLower().StartsWith("int"))
				rs.ReadInt();
			else if (type.ToLower().StartsWith("long"))
				rs.ReadLong();
			else if (type.ToLower().StartsWith("float"))
				rs.ReadFloat();
			else if (type.ToLower().StartsWith("double"))
				rs.ReadDouble();
			else if (type.ToLower().StartsWith("string"))
				rs.ReadString(true);
		}

		/// <summary>
		/// Returns the index of the named column at or after realIndex, discarding the values of
		/// the columns it passes. It returns data_name_list.Count if the name is not found.
		/// </summary>
		private static int checkInvalid(ReadStream rs, int realIndex, string name)
		{
			for (; realIndex < data_name_list.Count; realIndex++)
			{
				if (data_name_list[realIndex] == name)
					break;

				var type = data_type_list[realIndex];
				if (isArrayType(data_type_list[realIndex]))
				{
					// Array columns store a short element count, and each element is discarded by
					// the array's base type.
					var array_len  = rs.ReadShort();
					for (int i = 0; i < array_len; i++)
						readInvalid(rs, type);
				}
				else
					readInvalid(rs, type);
			}

			return realIndex;
		}

				
		public static List<ConfAntiCheating> array = new List<ConfAntiCheating>();
		public static Dictionary<int, ConfAntiCheating> dic = new Dictionary<int, ConfAntiCheating>();
		private static List<string> data_name_list = new List<string>();
		private static List<string> data_type_list = new List<string>();

		/// <summary>
		/// Reports false and sets config to null when the id is missing. Get returns null in the
		/// same case.
		/// </summary>
		public static bool GetConfig(int id, out ConfAntiCheating config)
		{
			if(dic .TryGetValue(id,out config))
				return true;
			
			return false;
		}
		public static ConfAntiCheating Get(int id)
		{
			ConfAntiCheating config;
			if(dic .TryGetValue(id,out config))
				return config;
			
			return null;
		}
		public static bool resLoaded = false;
		public static void Clear()
		{
			dic .Clear();
			array .Clear();
			data_name_list.Clear();
			data_type_list.Clear();
			resLoaded = false;
		}
		private static void Add_AntiCheating(ReadStream rs)
		{
			// i follows the header column index, beginning at 0 for id after the first increment.
			int i = -1;
			i ++;
			i = checkInvalid(rs, i , "id");
			int id = rs.ReadInt();
			i ++ ;
			i = checkInvalid(rs, i , "type");
			int type = rs.ReadInt();
			i ++ ;
			i = checkInvalid(rs, i , "relatedId");
			string relatedId = rs.ReadString(true);
			i ++ ;
			i = checkInvalid(rs, i , "minValue");
			int minValue = rs.ReadInt();
			i ++ ;
			i = checkInvalid(rs, i , "maxValue");
			int maxValue = rs.ReadInt();
			i ++ ;
			i = checkInvalid(rs, i , "flag");
			// flag is read with ReadBool, so its header type must be bool.
			bool flag = rs.ReadBool();
			i ++ ;
			// Consumes trailing unknown columns so that the next row starts at its first column.
			i = checkInvalid(rs, i , "");
			
		}
		
	}
}
