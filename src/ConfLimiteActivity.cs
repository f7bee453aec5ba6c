/*
 * Loads the limited-activity table from a binary asset into static lookups keyed by integer id.
 * Load fetches the asset and Parse checks the table tag. Parse then reads a column header into the
 * shared name and type lists and calls Add_LimiteActivity once per row. Each row read uses
 * checkInvalid to skip the bytes of columns the class does not hold, so later fields stay aligned.
 * Rows go into array in file order and into dic, which Get and GetConfig query. Parse only appends
 * to the header lists; Clear is what empties them.
 */
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
	/// <summary>
	/// 限购礼包.(自动生成)
	/// </summary>
	[Serializable]
	public class ConfLimiteActivity
	{
		/// <summary>
		/// 商店表中的subkey字段，唯一标识.
		/// </summary>
		public int id;
		
		/// <summary>
		/// 类型(0：vip7天活动，1：公会战个人排名).
		/// </summary>
		public int type;
		
		/// <summary>
		/// 限定等级，0为不限.
		/// </summary>
		public int level;
		
		/// <summary>
		/// 限定任务类型，0为不限.
		/// </summary>
		public int questType;
		
		/// <summary>
		/// 限定任务额外参数.
		/// </summary>
		public string questParam;
		
		public string description;
		
		
		public ConfLimiteActivity()
		{
		}
		
		public ConfLimiteActivity(int id, int type, int level, int questType, string questParam, string description)
		{
			this.id = id;
			this.type = type;
			this.level = level;
			this.questType = questType;
			this.questParam = questParam;
			this.description = description;
		}
		
		public static void Load(AssetBundleData data)
		{
			TextAsset ta = data.getAsset<TextAsset>("limiteactivity");
			Parse(ta);
		}
		
		private static void Parse(TextAsset ta)
		{
			if(ta == null)
			{
				Logger.LogError("text asset is null");
				return;
			}
			Byte[] stream = ta.bytes;
			Utils.ReadStream rs = new Utils.ReadStream(stream);
			
			// The length value is thrown away; this read only moves the stream past it.
			rs.ReadInt();//header len
			string dataName = rs.ReadString();
			// A wrong tag returns before any header or row is read, so resLoaded and the stored
			// rows keep their previous state.
			if(dataName != "ConfLimiteActivity")
			{
				Logger.LogWarn("invalid file flag" + dataName);
				return;
			}
			
			// The column count is a 16-bit value, and each column then gives a name string and a
			// type string. The names are appended without clearing, so two loads without Clear
			// leave both headers in the lists.
			int nameCnt = rs.ReadShort();
			for(int i = 0 ; i < nameCnt ; i++)
			{
				data_name_list.Add(rs.ReadString());
				data_type_list.Add(rs.ReadString());
			}
			
			int size = rs.ReadInt();
			for(int i = 0; i < size; i++)
			{
				Add_LimiteActivity(rs);
			}
			// This is set even when the row count is zero.
			resLoaded = true;
			if (array.Count > 0)
			{
				Logger.Log("data name [" + dataName + "] last row id = " + array[array.Count-1].id);
			}
		}
		
		private static bool isArrayType(string type)
		{
			// Only the presence of both brackets is checked, so "int[]" counts as an array and
			// "int" does not.
			return type.Contains("[") && type.Contains("]");
		}
		
		/// <summary>
		/// Reads one value of a column the class does not keep and discards it. Types are matched
		/// by lowercase prefix, so "Int[]" is read as an int, and a type that matches no branch
		/// consumes nothing.
		/// </summary>
		private static void readInvalid(Utils.ReadStream rs, string type)
		{
			if(type.ToLower().StartsWith("bool"))
			{
				rs.ReadBool();
			}
			else if(type.ToLower().StartsWith("byte"))
			{
				rs.ReadByte();
			}
			else if(type.ToLower().StartsWith("short"))
			{
				rs.ReadShort();
			}
			else if(type.ToLower().StartsWith("int"))
			{
				rs.ReadInt();
			}
			else if(type.ToLower().StartsWith("long"))
			{
				rs.ReadLong();
			}
			else if(type.ToLower().StartsWith("float"))
			{
				rs.ReadFloat();
			}
			else if(type.ToLower().StartsWith("double"))
			{
				rs.ReadDouble();
			}
			else if(type.ToLower().StartsWith("string"))
			{
				rs.ReadString(true);
			}
		}
		
		/// <summary>
		/// Steps from realIndex to the first column called name, reading away every column passed
		/// on the way. Array columns are a short count followed by that many elements. For example,
		/// with the header id, note:string, type, a search for "type" from index 1 reads one string
		/// for note and returns 2. If name never appears, every remaining column is skipped and the
		/// list's Count is returned.
		/// </summary>
		private static int checkInvalid(Utils.ReadStream rs, int realIndex, string name)
		{
			while(realIndex < data_name_list.Count && data_name_list[realIndex] != name)
			{
				string type = data_type_list[realIndex];
				if(isArrayType(data_type_list[realIndex]))
				{
					int arrayCnt = rs.ReadShort();
					for(int i = 0; i < arrayCnt; i++)
					{
						readInvalid(rs, type);
					}
				}
				else
				{
					readInvalid(rs, type);
				}
				realIndex++;
			}
			return realIndex;
		}
		
		
		public static bool GetConfig(int id, out ConfLimiteActivity config)
		{
			// On a miss, TryGetValue leaves config as null.
			if(dic.TryGetValue(id, out config))
			{
				return true;
			}
			return false;
		}
		
	#region query
		/// <summary>
		/// 查id获取资源.
		/// </summary>
		/// <param name="id">onlyId.</param>
		public static ConfLimiteActivity Get(int id)
		{
			// An unknown id gives null rather than an exception.
			ConfLimiteActivity ret = null;
			if(dic.TryGetValue(id, out ret))
			{
				return ret;
			}
			return null;
		}
		#endregion
		
		#region push
		public static void Clear()
		{
			// The header lists are emptied here and not in Parse, so Clear followed by Load makes
			// the column positions start from zero again.
			dic.Clear();
			array.Clear();
			data_name_list.Clear();
			data_type_list.Clear();
			resLoaded = false;
		}
		
		private static void Add_LimiteActivity(Utils.ReadStream rs)
		{
			int up;
			// realIndex is the header column the stream is at. Before each field it moves past the
			// previous column, and checkInvalid then skips any extra columns placed before the
			// wanted one.
			int realIndex = -1;
			realIndex++;//id
			realIndex = checkInvalid(rs, realIndex, "id");
			int local_id = rs.ReadInt();
			realIndex++;//type
			realIndex = checkInvalid(rs, realIndex, "type");
			int local_type = rs.ReadInt();
			realIndex++;//level
			realIndex = checkInvalid(rs, realIndex, "level");
			int local_level = rs.ReadInt();
			realIndex++;//questType
			realIndex = checkInvalid(rs, realIndex, "questType");
			int local_questType = rs.ReadInt();
			realIndex++;//questParam
			realIndex = checkInvalid(rs, realIndex, "questParam");
			string local_questParam = rs.ReadString();
			realIndex++;//description
			realIndex = checkInvalid(rs, realIndex, "description");
			string local_description = rs.ReadString();
			realIndex++;//end
			// The empty name matches no ordinary column, so this call reads away every trailing
			// column the class does not use. That leaves the stream at the next row's first byte.
			realIndex = checkInvalid(rs, realIndex, "");
			ConfLimiteActivity temp = new ConfLimiteActivity(local_id, local_type, local_level, local_questType, local_questParam, local_description);
			// Dictionary.Add throws on a repeated id, which ends the parse with this row in
			// neither collection.
			dic.Add(local_id, temp);
			array.Add(temp);
		}
		#endregion
		
		public static bool resLoaded = false;
		/// <summary>
		/// This holds the rows in file order, and Parse logs the id of the last one.
		/// </summary>
		public static List<ConfLimiteActivity> array = new List<ConfLimiteActivity>();
		public static Dictionary<int, ConfLimiteActivity> dic = new Dictionary<int, ConfLimiteActivity>();
		/// <summary>
		/// Entry i of this list pairs with entry i of data_type_list; checkInvalid reads both for
		/// every row.
		/// </summary>
		private static List<string> data_name_list = new List<string>();
		private static List<string> data_type_list = new List<string>();
	}		
}
