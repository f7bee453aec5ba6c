/*
 * Loads animal definitions from the animal text asset: an id, an int scale, and fifteen strings
 * naming text, icon and per-body-part resources. Parse validates the ConfAnimal tag, appends the
 * column header to the static name and type lists, and calls Add_Animal once per row. Every field
 * read is preceded by checkInvalid, which steps over unknown columns using the header types. Rows
 * are kept in array in file order and in dic by id for Get and GetConfig. Clear resets rows,
 * header and resLoaded together and must come before a reload, since Parse adds to the header
 * without emptying it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Utils;


namespace IxroLia
{
	/// <summary>
	/// 动物配置
	/// </summary>
	[Serializable]
	public class ConfAnimal
	{
		public int		id;		/// 动物id<ID>
		public string		name;		/// 动物名称<STRING[~50]>
		public string		nameCN;		/// 中文名称<STRING[~50]>
		public string		job;		/// 职业<STRING[~10]>
		public string		race;		/// 种族<STRING[~10]>
		public string		desc;		/// 描述<STRING[~40]>
		public string		icon;		/// 图标<STRING[~50]>
		public string		maskImg;		/// 面具图片<STRING[~50]>
		public int		scale;		/// 缩放<INT>
		public string		head;		/// 脑袋资源<STRING[~50]>
		public string		body;		/// 身体资源<STRING[~50]>
		public string		lHand;		/// 左手资源<STRING[~50]>
		public string		rHand;		/// 右手资源<STRING[~50]>
		public string		headTop;		/// 头顶资源<STRING[~50]>
		public string		waist;		/// 腰部资源<STRING[~50]>
		public string		lFoot;		/// 左脚资源<STRING[~50]>
		public string		rFoot;		/// 右脚资源<STRING[~50]>

		public ConfAnimal(){}
		public ConfAnimal( 
			int		id ,		
			string		name ,		
			string		nameCN ,		
			string		job ,		
			string		race ,		
			string		desc ,		
			string		icon ,		
			string		maskImg ,		
			int		scale ,		
			string		head ,		
			string		body ,		
			string		lHand ,		
			string		rHand ,		
			string		headTop ,		
			string		waist ,		
			string		lFoot ,		
			string		rFoot )		
		{
			this.id = id;
			this.name = name;
			this.nameCN = nameCN;
			this.job = job;
			this.race = race;
			this.desc = desc;
			this.icon = icon;
			this.maskImg = maskImg;
			this.scale = scale;
			this.head = head;
			this.body = body;
			this.lHand = lHand;
			this.rHand = rHand;
			this.headTop = headTop;
			this.waist = waist;
			this.lFoot = lFoot;
			this.rFoot = rFoot;
		}

		public static void Load(AssetBundleData data)
		{
			TextAsset ta =  data.getAsset<TextAsset>("animal");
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
			// The leading int is read before the tag so that the stream is positioned at the tag
			// string.
			int file_ver = rs.ReadInt();
			string file_flag = rs.ReadString(true);
			// A mismatched tag returns before the header is read, leaving rows and resLoaded
			// untouched.
			if( file_flag != "ConfAnimal")
			{
				Logger.LogWarn("invalid file flag" + file_flag);
				return;
			}

			int count = rs.ReadShort();
			for (int i = 0; i < count; i++)
			{
				data_name_list.Add(rs.ReadString(true));
				data_type_list.Add(rs.ReadString(true));
			}

			// The row count is an int, while the column count above is a short.
			int allRowCount = rs.ReadInt();
			for (int i = 0; i < allRowCount; i++)
				Add_Animal(rs);
			
			resLoaded = true;

			// Logs the last row's id as a load check; an empty table logs nothing.
			if(array.Count > 0)
				Logger.Log("data name [" + file_flag + "] last row id = "+ array[array.Count-1].id);
		}

		private static bool isArrayType(string type)
		{
			return type.Contains("[") && type.Contains("]");
		}

		private static void readInvalid(ReadStream rs, string type)
		{
			// Each recognised scalar type is consumed with its matching read, and strings use
			// ReadString(true) like every string field. A type that matches none of the prefixes
			// advances nothing, which would shift every later read.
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
		/// Example with header id, name, extra:int, nameCN: after name is read, i = 2.
		/// checkInvalid(2, "nameCN") then reads one int for extra and returns 3, so the next
		/// ReadString gets nameCN.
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
					// The short before an array's elements says how many elements to discard.
					var array_len  = rs.ReadShort();
					for (int i = 0; i < array_len; i++)
						readInvalid(rs, type);
				}
				else
					readInvalid(rs, type);
			}

			return realIndex;
		}

				
		public static List<ConfAnimal> array = new List<ConfAnimal>();
		public static Dictionary<int, ConfAnimal> dic = new Dictionary<int, ConfAnimal>();
		private static List<string> data_name_list = new List<string>();
		private static List<string> data_type_list = new List<string>();

		public static bool GetConfig(int id, out ConfAnimal config)
		{
			if(dic .TryGetValue(id,out config))
				return true;
			
			return false;
		}
		/// <summary>
		/// Returns null when id is not present, so callers must check before using the result.
		/// </summary>
		public static ConfAnimal Get(int id)
		{
			ConfAnimal config;
			if(dic .TryGetValue(id,out config))
				return config;
			
			return null;
		}
		public static bool resLoaded = false;
		public static void Clear()
		{
			dic .Clear();
			array .Clear();
			// The header must be emptied here because Parse only appends to it.
			data_name_list.Clear();
			data_type_list.Clear();
			resLoaded = false;
		}
		private static void Add_Animal(ReadStream rs)
		{
			// The field order here must follow the header order for the forward search to find
			// every column.
			int i = -1;
			i ++;
			i = checkInvalid(rs, i , "id");
			int id = rs.ReadInt();
			i ++ ;
			i = checkInvalid(rs, i , "name");
			string name = rs.ReadString(true);
			i ++ ;
			i = checkInvalid(rs, i , "nameCN");
			string nameCN = rs.ReadString(true);
			i ++ ;
			i = checkInvalid(rs, i , "job");
			string job = rs.ReadString(true);
			i ++ ;
			i = checkInvalid(rs, i , "race");
			string race = rs.ReadString(true);
			i ++ ;
			i = checkInvalid(rs, i , "desc");
			string desc = rs.ReadString(true);
			i ++ ;
			i = checkInvalid(rs, i , "icon");
			string icon = rs.ReadString(true);
			i ++ ;
			i = checkInvalid(rs, i , "maskImg");
			string maskImg = rs.ReadString(true);
			i ++ ;
			i = checkInvalid(rs, i , "scale");
			// scale is the only int read between the string fields, so its header type must be an
			// int type.
			int scale = rs.ReadInt();
			i ++ ;
			i = checkInvalid(rs, i , "head");
			string head = rs.ReadString(true);
			i ++ ;
			i = checkInvalid(rs, i , "body");
			string body = rs.ReadString(true);
			i ++ ;
			i = checkInvalid(rs, i , "lHand");
			string lHand = rs.ReadString(true);
			i ++ ;
			i = checkInvalid(rs, i , "rHand");
			string rHand = rs.ReadString(true);
			i ++ ;
			i = checkInvalid(rs, i , "headTop");
			string headTop = rs.ReadString(true);
			i ++ ;
			i = checkInvalid(rs, i , "waist");
			string waist = rs.ReadString(true);
			i ++ ;
			i = checkInvalid(rs, i , "lFoot");
			string lFoot = rs.ReadString(true);
			i ++ ;
			i = checkInvalid(rs, i , "rFoot");
			string rFoot = rs.ReadString(true);
			i ++ ;
			// Reads away any columns left after rFoot, so the stream is aligned for the next row.
			i = checkInvalid(rs, i , "");
			
			ConfAnimal config = new ConfAnimal( id  , name  , nameCN  , job  , race  , desc  , icon  , maskImg  , scale  , head  , body  , lHand  , rHand  , headTop  , waist  , lFoot  , rFoot   );
			// A repeated id throws from Dictionary.Add and aborts the remaining rows.
			dic.Add(id, config);
			array.Add(config);
			
		}
		
	}
}
