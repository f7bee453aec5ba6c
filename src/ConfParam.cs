/*
 * Loads the static parameter table from a binary asset into static lookups keyed by a string id.
 * Every field, including value and its dataType, is kept as read text with no conversion. Parse
 * checks the tag, replaces the header lists and calls Add_Param per row. checkInvalid steps over
 * columns the class does not use so the four string reads stay aligned. Rows land in array in file
 * order and in dic, which Get and GetConfig query by id.
 */
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
	/// <summary>
	/// 静态参数表.(自动生成)
	/// </summary>
	[Serializable]
	public class ConfParam
	{
		/// <summary>
		/// 参数id.
		/// </summary>
		public string id;
		
		/// <summary>
		/// 参数值.
		/// </summary>
		public string value;
		
		/// <summary>
		/// 数值类型.
		/// </summary>
		public string dataType;
		
		/// <summary>
		/// 说明.
		/// </summary>
		public string comment;
		
		
		public ConfParam()
		{
		}
		
		public ConfParam(string id, string value, string dataType, string comment)
		{
			this.id = id;
			this.value = value;
			this.dataType = dataType;
			this.comment = comment;
		}
		
		public static void Load(AssetBundleData data)
		{
			TextAsset ta = data.getAsset<TextAsset>("param");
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
			
			// The value is unused; the read only advances past it.
			rs.ReadInt();//header len
			string dataName = rs.ReadString();
			// A wrong tag returns early, leaving the rows and resLoaded unchanged.
			if(dataName != "ConfParam")
			{
				Logger.LogWarn("invalid file flag" + dataName);
				return;
			}
			
			int nameCnt = rs.ReadShort();
			// The header lists are emptied first, so each load keeps only its own headers.
			data_name_list.Clear();
			data_type_list.Clear();
			for(int i = 0 ; i < nameCnt ; i++)
			{
				data_name_list.Add(rs.ReadString());
				data_type_list.Add(rs.ReadString());
			}
			
			int size = rs.ReadInt();
			for(int i = 0; i < size; i++)
			{
				Add_Param(rs);
			}
			// This is set even for a table with no rows.
			resLoaded = true;
			if (array.Count > 0)
			{
				Logger.Log("data name [" + dataName + "] last row id = " + array[array.Count-1].id);
			}
		}
		
		private static bool isArrayType(string type)
		{
			// Any type string with both brackets is handled as an array.
			return type.Contains("[") && type.Contains("]");
		}
		
		/// <summary>
		/// Discards one value of a column this class does not hold. Matching is by lowercase
		/// prefix, and a type that matches nothing reads no bytes.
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
		/// Walks the header from realIndex to the column named name, reading away each passed
		/// column. Example: for the header id, value, note:int, dataType, a search for "dataType"
		/// from 2 reads one int and returns 3. If the name is missing, every remaining column is
		/// skipped and Count is returned.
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
		/// dic uses the default string comparer, so id matching is ordinal and case-sensitive.
		/// </summary>
		public static bool GetConfig(string id, out ConfParam config)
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
		public static ConfParam Get(string id)
		{
			// Returns null when no parameter has this id.
			ConfParam ret = null;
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
			// The header lists are not emptied here; Parse clears them before each fill.
			dic.Clear();
			array.Clear();
			resLoaded = false;
		}
		
		private static void Add_Param(Utils.ReadStream rs)
		{
			int up;
			int realIndex = -1;
			realIndex++;//id
			realIndex = checkInvalid(rs, realIndex, "id");
			// The id is read as a string and becomes the key in dic.
			string local_id = rs.ReadString();
			realIndex++;//value
			realIndex = checkInvalid(rs, realIndex, "value");
			string local_value = rs.ReadString();
			realIndex++;//dataType
			realIndex = checkInvalid(rs, realIndex, "dataType");
			string local_dataType = rs.ReadString();
			realIndex++;//comment
			realIndex = checkInvalid(rs, realIndex, "comment");
			string local_comment = rs.ReadString();
			realIndex++;//end
			// The empty name reads off any trailing columns so the next row starts at its id.
			realIndex = checkInvalid(rs, realIndex, "");
			ConfParam temp = new ConfParam(local_id, local_value, local_dataType, local_comment);
			// A repeated id string makes Dictionary.Add throw, ending the parse.
			dic.Add(local_id, temp);
			array.Add(temp);
		}
		#endregion
		
		public static bool resLoaded = false;
		public static List<ConfParam> array = new List<ConfParam>();
		/// <summary>
		/// This map is keyed by string, unlike the int-keyed tables.
		/// </summary>
		public static Dictionary<string, ConfParam> dic = new Dictionary<string, ConfParam>();
		private static List<string> data_name_list = new List<string>();
		private static List<string> data_type_list = new List<string>();
	}		
}
