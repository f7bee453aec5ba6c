/*
 * Turns the buildingfloor text asset into floor configurations. Each holds a level range,
 * background, animal id, spawn point, three reward item and count pairs, base rent, and two int
 * arrays. Load hands the asset to Parse, which checks the ConfBuildingFloor tag, rebuilds the
 * column header and calls Add_BuildingFloor for each row. Every field read is preceded by
 * checkInvalid, which uses the header's names and types to skip columns this class does not read,
 * so the stream stays aligned row after row. Finished rows land in array in file order and in dic
 * keyed by id, where Get and GetConfig find them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Utils;


namespace IxroLia
{
	/// <summary>
	/// 楼层配置
	/// </summary>
	[Serializable]
	public class ConfBuildingFloor
	{
		public int		id;		/// 楼层ID<ID>
		public string		name;		/// 楼层名字<STRING[~20]>
		public int		minLevel;		/// 楼层的档次最小等级<INT>
		public int		maxLevel;		/// 楼层的档次最大等级<INT>
		public string		bgIcon;		/// 底板图<STRING[~50]>
		public int		animal;		/// 动物ID<INT>
		public int		bornX;		/// 出生点X<INT>
		public int		bornY;		/// 出生点Y<INT>
		public int		rewardItem1;		/// 奖励金币一个时段<INT>
		public int		rewardItem1Count;		/// 奖励金币一个时段的数量<INT>
		public int		rewardItem2;		/// 奖励金币1分钟<INT>
		public int		rewardItem2Count;		/// 奖励金币1分钟的数量<INT>
		public int		rewardItem3;		/// 奖励友情值<INT>
		public int		rewardItem3Count;		/// 奖励友情值的数量<INT>
		public int		baseRent;		/// 基础租金<INT>
		public int[]		lvPart;		/// 场景物件(等级)<INT[1,1000]>
		public int[]		starItem;		/// 解锁道具<INT[0,1000]>

		public ConfBuildingFloor(){}
		public ConfBuildingFloor( 
			int		id ,		
			string		name ,		
			int		minLevel ,		
			int		maxLevel ,		
			string		bgIcon ,		
			int		animal ,		
			int		bornX ,		
			int		bornY ,		
			int		rewardItem1 ,		
			int		rewardItem1Count ,		
			int		rewardItem2 ,		
			int		rewardItem2Count ,		
			int		rewardItem3 ,		
			int		rewardItem3Count ,		
			int		baseRent ,		
			int[]		lvPart ,		
			int[]		starItem )		
		{
			this.id = id;
			this.name = name;
			this.minLevel = minLevel;
			this.maxLevel = maxLevel;
			this.bgIcon = bgIcon;
			this.animal = animal;
			this.bornX = bornX;
			this.bornY = bornY;
			this.rewardItem1 = rewardItem1;
			this.rewardItem1Count = rewardItem1Count;
			this.rewardItem2 = rewardItem2;
			this.rewardItem2Count = rewardItem2Count;
			this.rewardItem3 = rewardItem3;
			this.rewardItem3Count = rewardItem3Count;
			this.baseRent = baseRent;
			this.lvPart = lvPart;
			this.starItem = starItem;
		}

		public static void Load(AssetBundleData data)
		{
			TextAsset ta =  data.getAsset<TextAsset>("buildingfloor");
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
			// ReadStream walks the byte array in order. Every later read depends on the ones
			// before it consuming the right number of bytes.
			ReadStream rs = new ReadStream(byteAr);
			int file_ver = rs.ReadInt();
			string file_flag = rs.ReadString(true);
			if( file_flag != "ConfBuildingFloor")
			{
				Logger.LogWarn("invalid file flag" + file_flag);
				return;
			}

			// The header is a short count of name and type pairs. The lists are emptied first so
			// that a reload replaces the old header instead of extending it.
			int count = rs.ReadShort();
			data_name_list.Clear();
			data_type_list.Clear();
			for (int i = 0; i < count; i++)
			{
				data_name_list.Add(rs.ReadString(true));
				data_type_list.Add(rs.ReadString(true));
			}

			// Each of the int-counted rows is read in turn with no length prefix.
			int allRowCount = rs.ReadInt();
			for (int i = 0; i < allRowCount; i++)
				Add_BuildingFloor(rs);
			
			// Set only after every row has been read successfully.
			resLoaded = true;

			// Logs the last stored row's id; an empty table logs nothing.
			if(array.Count > 0)
				Logger.Log("data name [" + file_flag + "] last row id = "+ array[array.Count-1].id);
		}

		private static bool isArrayType(string type)
		{
			// For a type such as int[1,1000] both brackets are present, so checkInvalid reads a
			// short count and then that many values.
			return type.Contains("[") && type.Contains("]");
		}

		private static void readInvalid(ReadStream rs, string type)
		{
			// A type matching none of these prefixes advances the stream by nothing.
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

		private static int checkInvalid(ReadStream rs, int realIndex, string name)
		{
			// Example: header id … baseRent, tags:int[0,5], lvPart. After baseRent, i = 15, so the
			// tags column is discarded by reading a short count n and n ints, and 16 is returned
			// for lvPart. When a name is absent, every remaining column is consumed and
			// data_name_list.Count is returned.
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

				
		public static List<ConfBuildingFloor> array = new List<ConfBuildingFloor>();
		public static Dictionary<int, ConfBuildingFloor> dic = new Dictionary<int, ConfBuildingFloor>();
		private static List<string> data_name_list = new List<string>();
		private static List<string> data_type_list = new List<string>();

		/// <summary>
		/// Returns false, with config null, for an unknown id.
		/// </summary>
		public static bool GetConfig(int id, out ConfBuildingFloor config)
		{
			if(dic .TryGetValue(id,out config))
				return true;
			
			return false;
		}
		/// <summary>
		/// Same lookup as GetConfig, but returns null on a miss.
		/// </summary>
		public static ConfBuildingFloor Get(int id)
		{
			ConfBuildingFloor config;
			if(dic .TryGetValue(id,out config))
				return config;
			
			return null;
		}
		public static bool resLoaded = false;
		/// <summary>
		/// The header lists are left as they are, because Parse clears and rebuilds them itself.
		/// </summary>
		public static void Clear()
		{
			dic .Clear();
			array .Clear();
			resLoaded = false;
		}
		private static void Add_BuildingFloor(ReadStream rs)
		{
			// i starts at -1 so that the first increment points it at column 0. Each later
			// increment moves past the column just read.
			int i = -1;
			i ++;
			i = checkInvalid(rs, i , "id");
			int id = rs.ReadInt();
			i ++ ;
			i = checkInvalid(rs, i , "name");
			string name = rs.ReadString(true);
			i ++ ;
			i = checkInvalid(rs, i , "minLevel");
			int minLevel = rs.ReadInt();
			i ++ ;
			i = checkInvalid(rs, i , "maxLevel");
			int maxLevel = rs.ReadInt();
			i ++ ;
			i = checkInvalid(rs, i , "bgIcon");
			string bgIcon = rs.ReadString(true);
			i ++ ;
			i = checkInvalid(rs, i , "animal");
			int animal = rs.ReadInt();
			i ++ ;
			i = checkInvalid(rs, i , "bornX");
			int bornX = rs.ReadInt();
			i ++ ;
			i = checkInvalid(rs, i , "bornY");
			int bornY = rs.ReadInt();
			i ++ ;
			i = checkInvalid(rs, i , "rewardItem1");
			int rewardItem1 = rs.ReadInt();
			i ++ ;
			i = checkInvalid(rs, i , "rewardItem1Count");
			int rewardItem1Count = rs.ReadInt();
			i ++ ;
			i = checkInvalid(rs, i , "rewardItem2");
			int rewardItem2 = rs.ReadInt();
			i ++ ;
			i = checkInvalid(rs, i , "rewardItem2Count");
			int rewardItem2Count = rs.ReadInt();
			i ++ ;
			i = checkInvalid(rs, i , "rewardItem3");
			int rewardItem3 = rs.ReadInt();
			i ++ ;
			i = checkInvalid(rs, i , "rewardItem3Count");
			int rewardItem3Count = rs.ReadInt();
			i ++ ;
			i = checkInvalid(rs, i , "baseRent");
			int baseRent = rs.ReadInt();
			i ++ ;
			i = checkInvalid(rs, i , "lvPart");
			// lvPart is a short count followed by that many ints, and the constructor stores the
			// array as read.
			int count_lvPart = rs.ReadShort();
			int[] lvPart = new int[count_lvPart];
			for(int i1 = 0; i1 < count_lvPart; i1++)
			{
				lvPart[i1] = rs.ReadInt();
			}
			i ++ ;
			i = checkInvalid(rs, i , "starItem");
			// starItem has its own count, so it may differ in length from lvPart. A count of 0
			// gives an empty array.
			int count_starItem = rs.ReadShort();
			int[] starItem = new int[count_starItem];
			for(int i2 = 0; i2 < count_starItem; i2++)
			{
				starItem[i2] = rs.ReadInt();
			}
			i ++ ;
			// The empty name makes checkInvalid read off any columns after starItem, leaving the
			// stream at the next row.
			i = checkInvalid(rs, i , "");
			
			ConfBuildingFloor config = new ConfBuildingFloor( id  , name  , minLevel  , maxLevel  , bgIcon  , animal  , bornX  , bornY  , rewardItem1  , rewardItem1Count  , rewardItem2  , rewardItem2Count  , rewardItem3  , rewardItem3Count  , baseRent  , lvPart  , starItem   );
			// Dictionary.Add throws on a duplicate id, which stops Parse with the earlier floors
			// kept in both lookups.
			dic.Add(id, config);
			array.Add(config);
			
		}
		
	}
}
