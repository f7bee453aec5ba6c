/*
 * Reads the limited-quest table from a binary asset into static lookups keyed by integer id. Parse
 * validates the table tag, rebuilds the column header lists and calls Add_LimitedQuest once per
 * row. Each row read calls checkInvalid to step over columns the class does not know, keeping the
 * stream on field boundaries. Parsed rows go into array in file order and into dic, which backs
 * Get and GetConfig. Clear resets the rows and the loaded flag but keeps the header lists.
 */
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
	/// <summary>
	/// 限时任务配置表.(自动生成)
	/// </summary>
	[Serializable]
	public class ConfLimitedQuest
	{
		/// <summary>
		/// 限时任务ID.
		/// </summary>
		public int id;
		
		/// <summary>
		/// 类型(0：vip任务，1：会战个人任务).
		/// </summary>
		public int type;
		
		/// <summary>
		/// 任务描述.
		/// </summary>
		public string description;
		
		/// <summary>
		/// VIP等级.
		/// </summary>
		public string param1;
		
		/// <summary>
		/// 完成阶段.
		/// </summary>
		public string param2;
		
		/// <summary>
		/// 奖励key.
		/// </summary>
		public string awardKey;
		
		/// <summary>
		/// 奖励数量.
		/// </summary>
		public string awardNum;
		
		
		public ConfLimitedQuest()
		{
		}
		
		public ConfLimitedQuest(int id, int type, string description, string param1, string param2, string awardKey, string awardNum)
		{
			this.id = id;
			this.type = type;
			this.description = description;
			this.param1 = param1;
			this.param2 = param2;
			this.awardKey = awardKey;
			this.awardNum = awardNum;
		}
		
		public static void Load(AssetBundleData data)
		{
			// Parse logs an error and returns if this asset comes back null.
			TextAsset ta = data.getAsset<TextAsset>("limitedquest");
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
			
			// The header length is not used; reading it only advances the stream.
			rs.ReadInt();//header len
			string dataName = rs.ReadString();
			// A mismatched tag logs a warning and returns with no rows added and resLoaded left as
			// it was.
			if(dataName != "ConfLimitedQuest")
			{
				Logger.LogWarn("invalid file flag" + dataName);
				return;
			}
			
			int nameCnt = rs.ReadShort();
			// The header lists each column as a name string followed by a type string. These lists
			// are emptied before each header is read.
			data_name_list.Clear();
			data_type_list.Clear();
			for(int i = 0 ; i < nameCnt ; i++)
			{
				data_name_list.Add(rs.ReadString());
				data_type_list.Add(rs.ReadString());
			}
			
			// Rows follow one after another with no per-row length, so a read that takes the wrong
			// number of bytes shifts every later row.
			int size = rs.ReadInt();
			for(int i = 0; i < size; i++)
			{
				Add_LimitedQuest(rs);
			}
			// This becomes true once every row is read, including when the table is empty.
			resLoaded = true;
			if (array.Count > 0)
			{
				Logger.Log("data name [" + dataName + "] last row id = " + array[array.Count-1].id);
			}
		}
		
		private static bool isArrayType(string type)
		{
			// An array type is any type string that contains both brackets, wherever they appear.
			return type.Contains("[") && type.Contains("]");
		}
		
		/// <summary>
		/// Each branch reads one value and drops it. Because matching is by prefix, the elements of
		/// "string[]" go through the string branch. A type that matches nothing reads no bytes.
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
		/// Returns the index of the first column at or after realIndex whose name equals name,
		/// discarding the bytes of each column passed. For example, with the header id:int,
		/// type:int, tag:short, description:string, a search for "description" from 2 reads one
		/// short and returns 3.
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
		
		
		/// <summary>
		/// On a miss, config is set to null and false is returned.
		/// </summary>
		public static bool GetConfig(int id, out ConfLimitedQuest config)
		{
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
		public static ConfLimitedQuest Get(int id)
		{
			// This returns null for an id that is not in dic.
			ConfLimitedQuest ret = null;
			if(dic.TryGetValue(id, out ret))
			{
				return ret;
			}
			return null;
		}
		#endregion
		
		#region push
		/// <summary>
		/// The header lists are not touched here because Parse clears them before each refill.
		/// </summary>
		public static void Clear()
		{
			dic.Clear();
			array.Clear();
			resLoaded = false;
		}
		
		private static void Add_LimitedQuest(Utils.ReadStream rs)
		{
			int up;
			// The index starts at -1 so that the first increment lands on column 0.
			int realIndex = -1;
			realIndex++;//id
			realIndex = checkInvalid(rs, realIndex, "id");
			int local_id = rs.ReadInt();
			realIndex++;//type
			realIndex = checkInvalid(rs, realIndex, "type");
			int local_type = rs.ReadInt();
			realIndex++;//description
			realIndex = checkInvalid(rs, realIndex, "description");
			string local_description = rs.ReadString();
			realIndex++;//param1
			realIndex = checkInvalid(rs, realIndex, "param1");
			// param1, param2, awardKey and awardNum are each read as one string, and the class
			// keeps them as text with no numeric conversion.
			string local_param1 = rs.ReadString();
			realIndex++;//param2
			realIndex = checkInvalid(rs, realIndex, "param2");
			string local_param2 = rs.ReadString();
			realIndex++;//awardKey
			realIndex = checkInvalid(rs, realIndex, "awardKey");
			string local_awardKey = rs.ReadString();
			realIndex++;//awardNum
			realIndex = checkInvalid(rs, realIndex, "awardNum");
			string local_awardNum = rs.ReadString();
			realIndex++;//end
			// The empty name runs the skip to the end of the header, so any extra trailing columns
			// are read away before the next row.
			realIndex = checkInvalid(rs, realIndex, "");
			ConfLimitedQuest temp = new ConfLimitedQuest(local_id, local_type, local_description, local_param1, local_param2, local_awardKey, local_awardNum);
			// A duplicate id throws from Dictionary.Add, which stops Parse partway through with
			// the earlier rows already stored.
			dic.Add(local_id, temp);
			array.Add(temp);
		}
		#endregion
		
		/// <summary>
		/// This stays false until a Parse completes and returns to false after Clear.
		/// </summary>
		public static bool resLoaded = false;
		public static List<ConfLimitedQuest> array = new List<ConfLimitedQuest>();
		public static Dictionary<int, ConfLimitedQuest> dic = new Dictionary<int, ConfLimitedQuest>();
		/// <summary>
		/// Column names are kept in header order; checkInvalid compares against them for every row.
		/// </summary>
		private static List<string> data_name_list = new List<string>();
		private static List<string> data_type_list = new List<string>();
	}		
}
