/*
 * Reads the activity show-or-close table, rows of id, activityName and clientOpen, from the
 * activityshoworclose text asset. The rows go into a list kept in file order and a dictionary
 * keyed by id. Load gets the asset and hands it to Parse, which validates the tag, caches the
 * column header and reads each row through Add_ActivityShowOrClose. checkInvalid uses the cached
 * header to step past columns not read here. The file's columns can therefore be a superset of the
 * class's, as long as the known ones keep their relative order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Utils;


namespace IxroLia
{
	/// <summary>
	/// 活动控制开关配置
	/// </summary>
	[Serializable]
	public class ConfActivityShowOrClose
	{
		public int		id;		/// 活动ID<ID>
		public string		activityName;		/// 活动名称<STRING[~50]>
		public int		clientOpen;		/// 客户端是否打开<INT>

		public ConfActivityShowOrClose(){}
		public ConfActivityShowOrClose( 
			int		id ,		
			string		activityName ,		
			int		clientOpen )		
		{
			this.id = id;
			this.activityName = activityName;
			this.clientOpen = clientOpen;
		}

		public static void Load(AssetBundleData data)
		{
			TextAsset ta =  data.getAsset<TextAsset>("activityshoworclose");
			Parse(ta);
		}

		private static void Parse(TextAsset ta)
		{
			// A missing asset only logs an error, and the lookups keep whatever they held.
			if(ta == null)
			{
				Logger.LogError("text asset is null");
				return;
			}

			byte[] byteAr = ta.bytes;
			ReadStream rs = new ReadStream(byteAr);
			int file_ver = rs.ReadInt();
			string file_flag = rs.ReadString(true);
			if( file_flag != "ConfActivityShowOrClose")
			{
				Logger.LogWarn("invalid file flag" + file_flag);
				return;
			}

			int count = rs.ReadShort();
			data_name_list.Clear();
			data_type_list.Clear();
			for (int i = 0; i < count; i++)
			{
				data_name_list.Add(rs.ReadString(true));
				data_type_list.Add(rs.ReadString(true));
			}

			int allRowCount = rs.ReadInt();
			for (int i = 0; i < allRowCount; i++)
				Add_ActivityShowOrClose(rs);
			
			// This is set only after every row has been read. An exception while reading a row
			// leaves it unchanged.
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
		/// The search only moves forward: every column between realIndex and the wanted name is
		/// read and discarded. A known column placed earlier than expected is therefore passed
		/// over.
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
					var array_len  = rs.ReadShort();
					for (int i = 0; i < array_len; i++)
						readInvalid(rs, type);
				}
				else
					readInvalid(rs, type);
			}

			return realIndex;
		}

				
		public static List<ConfActivityShowOrClose> array = new List<ConfActivityShowOrClose>();
		public static Dictionary<int, ConfActivityShowOrClose> dic = new Dictionary<int, ConfActivityShowOrClose>();
		private static List<string> data_name_list = new List<string>();
		private static List<string> data_type_list = new List<string>();

		/// <summary>
		/// Returns false, with config null, when id is absent. Get performs the same lookup but
		/// returns null instead.
		/// </summary>
		public static bool GetConfig(int id, out ConfActivityShowOrClose config)
		{
			if(dic .TryGetValue(id,out config))
				return true;
			
			return false;
		}
		public static ConfActivityShowOrClose Get(int id)
		{
			ConfActivityShowOrClose config;
			if(dic .TryGetValue(id,out config))
				return config;
			
			return null;
		}
		public static bool resLoaded = false;
		/// <summary>
		/// The cached header lists are left as they are, because Parse empties and rebuilds them on
		/// its next run.
		/// </summary>
		public static void Clear()
		{
			dic .Clear();
			array .Clear();
			resLoaded = false;
		}
		private static void Add_ActivityShowOrClose(ReadStream rs)
		{
			// Starting at -1 and incrementing gives column index 0 for id. Each later increment
			// moves past the column just read.
			int i = -1;
			i ++;
			i = checkInvalid(rs, i , "id");
			int id = rs.ReadInt();
			i ++ ;
			i = checkInvalid(rs, i , "activityName");
			string activityName = rs.ReadString(true);
			i ++ ;
			i = checkInvalid(rs, i , "clientOpen");
			int clientOpen = rs.ReadInt();
			i ++ ;
			// The empty name forces checkInvalid to read away any columns after clientOpen, so the
			// next row starts aligned.
			i = checkInvalid(rs, i , "");
			
			ConfActivityShowOrClose config = new ConfActivityShowOrClose( id  , activityName  , clientOpen   );
			// A repeated id makes Dictionary.Add throw, ending Parse partway with the earlier rows
			// kept.
			dic.Add(id, config);
			array.Add(config);
			
		}
		
	}
}
