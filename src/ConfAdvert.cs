/*
 * Builds the advert reward lookups from the advert text asset. Each row carries an id, parallel
 * reward item and count arrays, and a CD value. Load passes the asset to Parse, which checks the
 * ConfAdvert tag, appends the column header to data_name_list and data_type_list, and reads rows
 * through Add_Advert. The checkInvalid calls in Add_Advert skip columns it does not know. Parse
 * appends without emptying the header lists, so Clear, which empties them along with array and
 * dic, has to run before any reload.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Utils;


namespace IxroLia
{
	/// <summary>
	/// 看广告奖励配置
	/// </summary>
	[Serializable]
	public class ConfAdvert
	{
		public int		id;		/// 看广告奖励表id<ID>
		public int[]		rewardKeys;		/// 奖励物品ID<INT[0,10]>
		public int[]		rewardCounts;		/// 奖励物品数量<INT[0,10]>
		public int		CD;		/// 道具持续时间，单位：分钟<INT>

		public ConfAdvert(){}
		public ConfAdvert( 
			int		id ,		
			int[]		rewardKeys ,		
			int[]		rewardCounts ,		
			int		CD )		
		{
			this.id = id;
			this.rewardKeys = rewardKeys;
			this.rewardCounts = rewardCounts;
			this.CD = CD;
		}

		public static void Load(AssetBundleData data)
		{
			TextAsset ta =  data.getAsset<TextAsset>("advert");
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
			if( file_flag != "ConfAdvert")
			{
				Logger.LogWarn("invalid file flag" + file_flag);
				return;
			}

			int count = rs.ReadShort();
			// Each header entry is a name string followed by a type string. Entries are appended
			// after any already in the lists.
			for (int i = 0; i < count; i++)
			{
				data_name_list.Add(rs.ReadString(true));
				data_type_list.Add(rs.ReadString(true));
			}

			int allRowCount = rs.ReadInt();
			for (int i = 0; i < allRowCount; i++)
				Add_Advert(rs);
			
			resLoaded = true;

			if(array.Count > 0)
				Logger.Log("data name [" + file_flag + "] last row id = "+ array[array.Count-1].id);
		}

		private static bool isArrayType(string type)
		{
			// Any type string containing both brackets counts as an array, e.g. int[0,10].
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
		/// Returns the first index at or after realIndex whose column name matches, reading away
		/// every column it passes. If the name never appears, all remaining columns are consumed
		/// and data_name_list.Count is returned.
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

				
		public static List<ConfAdvert> array = new List<ConfAdvert>();
		public static Dictionary<int, ConfAdvert> dic = new Dictionary<int, ConfAdvert>();
		private static List<string> data_name_list = new List<string>();
		private static List<string> data_type_list = new List<string>();

		public static bool GetConfig(int id, out ConfAdvert config)
		{
			if(dic .TryGetValue(id,out config))
				return true;
			
			return false;
		}
		public static ConfAdvert Get(int id)
		{
			ConfAdvert config;
			if(dic .TryGetValue(id,out config))
				return config;
			
			return null;
		}
		public static bool resLoaded = false;
		public static void Clear()
		{
			dic .Clear();
			array .Clear();
			// Emptying the header here is what lets the next Parse start from a fresh column list.
			data_name_list.Clear();
			data_type_list.Clear();
			resLoaded = false;
		}
		private static void Add_Advert(ReadStream rs)
		{
			int i = -1;
			i ++;
			i = checkInvalid(rs, i , "id");
			int id = rs.ReadInt();
			i ++ ;
			i = checkInvalid(rs, i , "rewardKeys");
			// An array is a short count followed by that many ints. A count of 0 gives an empty
			// array, not null.
			int count_rewardKeys = rs.ReadShort();
			int[] rewardKeys = new int[count_rewardKeys];
			for(int i1 = 0; i1 < count_rewardKeys; i1++)
			{
				rewardKeys[i1] = rs.ReadInt();
			}
			i ++ ;
			// rewardCounts is read with its own count, separately from rewardKeys, so nothing here
			// ties the two lengths together.
			i = checkInvalid(rs, i , "rewardCounts");
			int count_rewardCounts = rs.ReadShort();
			int[] rewardCounts = new int[count_rewardCounts];
			for(int i2 = 0; i2 < count_rewardCounts; i2++)
			{
				rewardCounts[i2] = rs.ReadInt();
			}
			i ++ ;
			i = checkInvalid(rs, i , "CD");
			int CD = rs.ReadInt();
			i ++ ;
			// This consumes any columns after CD, so the stream ends exactly at the start of the
			// next row.
			i = checkInvalid(rs, i , "");
			
			ConfAdvert config = new ConfAdvert( id  , rewardKeys  , rewardCounts  , CD   );
			// Dictionary.Add throws on a duplicate id, ending the parse with the rows before it
			// kept.
			dic.Add(id, config);
			array.Add(config);
			
		}
		
	}
}
