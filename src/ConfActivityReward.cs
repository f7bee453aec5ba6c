/*
 * Loads the activity reward table from the activityreward text asset into two static lookups. Load
 * fetches the asset and Parse checks the class-name tag. Parse then records the column header in
 * data_name_list and data_type_list and calls Add_ActivityReward once per row. Each row read uses
 * checkInvalid to step past columns this class does not read, so the file may carry extra columns.
 * Finished rows go into array in file order and into dic by id, which Get and GetConfig query.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Utils;


namespace IxroLia
{
	/// <summary>
	/// 活动奖励配置
	/// </summary>
	[Serializable]
	public class ConfActivityReward
	{
		public int		id;		/// 活动奖励表id<ID>
		public int		rewardId;		/// 奖励id<INT>
		public int		condition;		/// 达标条件<INT>
		public int		param1;		/// 奖励条件参数1<INT>
		public int		param2;		/// 奖励条件参数2<INT>
		public int[]		itemId;		/// 奖励物品Id<INT[0,10]>
		public int[]		num;		/// 奖励物品数量<INT[0,10]>

		public ConfActivityReward(){}
		public ConfActivityReward( 
			int		id ,		
			int		rewardId ,		
			int		condition ,		
			int		param1 ,		
			int		param2 ,		
			int[]		itemId ,		
			int[]		num )		
		{
			this.id = id;
			this.rewardId = rewardId;
			this.condition = condition;
			this.param1 = param1;
			this.param2 = param2;
			this.itemId = itemId;
			this.num = num;
		}

		public static void Load(AssetBundleData data)
		{
			TextAsset ta =  data.getAsset<TextAsset>("activityreward");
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
			// The tag must equal the class name exactly. On a mismatch nothing more is read, and
			// the lookups and resLoaded keep what they held.
			if( file_flag != "ConfActivityReward")
			{
				Logger.LogWarn("invalid file flag" + file_flag);
				return;
			}

			// The header is a short column count, then a name string and a type string for each
			// column. Clearing the lists first stops a second Parse from stacking a second header
			// onto the first.
			int count = rs.ReadShort();
			data_name_list.Clear();
			data_type_list.Clear();
			for (int i = 0; i < count; i++)
			{
				data_name_list.Add(rs.ReadString(true));
				data_type_list.Add(rs.ReadString(true));
			}

			// Rows follow the header with no per-row length. Each row must therefore consume
			// exactly its own bytes for the next row to start in the right place.
			int allRowCount = rs.ReadInt();
			for (int i = 0; i < allRowCount; i++)
				Add_ActivityReward(rs);
			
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
			// Types are matched by lowercase prefix, so an array type such as int[0,10] reads one
			// int per element. A type matching none of the prefixes consumes nothing.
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
		/// Walks forward from realIndex over columns whose name differs from name, reading and
		/// discarding each value by its header type. It returns the index of the matching column,
		/// or data_name_list.Count when none matches. Example: with header id, note:string,
		/// rewardId and i = 1 after id, "note" is skipped by reading one string and 2 is returned.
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
					// An array cell carries a short element count before its elements.
					var array_len  = rs.ReadShort();
					for (int i = 0; i < array_len; i++)
						readInvalid(rs, type);
				}
				else
					readInvalid(rs, type);
			}

			return realIndex;
		}

				
		public static List<ConfActivityReward> array = new List<ConfActivityReward>();
		public static Dictionary<int, ConfActivityReward> dic = new Dictionary<int, ConfActivityReward>();
		private static List<string> data_name_list = new List<string>();
		private static List<string> data_type_list = new List<string>();

		public static bool GetConfig(int id, out ConfActivityReward config)
		{
			if(dic .TryGetValue(id,out config))
				return true;
			
			return false;
		}
		public static ConfActivityReward Get(int id)
		{
			ConfActivityReward config;
			if(dic .TryGetValue(id,out config))
				return config;
			
			return null;
		}
		public static bool resLoaded = false;
		public static void Clear()
		{
			dic .Clear();
			array .Clear();
			resLoaded = false;
		}
		private static void Add_ActivityReward(ReadStream rs)
		{
			// i tracks the current header column. Each field increments it, then lets checkInvalid
			// skip any unknown columns before the value is read.
			int i = -1;
			i ++;
			i = checkInvalid(rs, i , "id");
			int id = rs.ReadInt();
			i ++ ;
			i = checkInvalid(rs, i , "rewardId");
			int rewardId = rs.ReadInt();
			i ++ ;
			i = checkInvalid(rs, i , "condition");
			int condition = rs.ReadInt();
			i ++ ;
			i = checkInvalid(rs, i , "param1");
			int param1 = rs.ReadInt();
			i ++ ;
			i = checkInvalid(rs, i , "param2");
			int param2 = rs.ReadInt();
			i ++ ;
			i = checkInvalid(rs, i , "itemId");
			int count_itemId = rs.ReadShort();
			int[] itemId = new int[count_itemId];
			for(int i1 = 0; i1 < count_itemId; i1++)
			{
				itemId[i1] = rs.ReadInt();
			}
			i ++ ;
			i = checkInvalid(rs, i , "num");
			int count_num = rs.ReadShort();
			int[] num = new int[count_num];
			for(int i2 = 0; i2 < count_num; i2++)
			{
				num[i2] = rs.ReadInt();
			}
			i ++ ;
			// The empty name matches no ordinary column, so this consumes every trailing column
			// the class does not read and leaves the stream at the next row.
			i = checkInvalid(rs, i , "");
			
			ConfActivityReward config = new ConfActivityReward( id  , rewardId  , condition  , param1  , param2  , itemId  , num   );
			// Dictionary.Add throws on a repeated id, which stops Parse with the earlier rows
			// already stored.
			dic.Add(id, config);
			array.Add(config);
			
		}
		
	}
}
