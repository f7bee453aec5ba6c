/*
 * Loads the province table, one integer id and one name per row, from a binary asset into static
 * lookups. Parse validates the tag, rebuilds the header lists and then calls Add_Province for each
 * row. checkInvalid skips columns the class does not know, so the two reads stay aligned. Rows are
 * kept in array in file order and in dic for Get and GetConfig.
 */
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
	/// <summary>
	/// 省份数据表.(自动生成)
	/// </summary>
	[Serializable]
	public class ConfProvince
	{
		/// <summary>
		/// 省份序列.
		/// </summary>
		public int id;
		
		/// <summary>
		/// 省份名称.
		/// </summary>
		public string name;
		
		
		public ConfProvince()
		{
		}
		
		public ConfProvince(int id, string name)
		{
			this.id = id;
			this.name = name;
		}
		
		public static void Load(AssetBundleData data)
		{
			TextAsset ta = data.getAsset<TextAsset>("province");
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
			
			// The header length is read only to move past it.
			rs.ReadInt();//header len
			string dataName = rs.ReadString();
			// A mismatched tag logs a warning and returns with nothing added.
			if(dataName != "ConfProvince")
			{
				Logger.LogWarn("invalid file flag" + dataName);
				return;
			}
			
			int nameCnt = rs.ReadShort();
			// Column headers are replaced on each parse.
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
				Add_Province(rs);
			}
			// This is set whether or not any rows were read.
			resLoaded = true;
			if (array.Count > 0)
			{
				Logger.Log("data name [" + dataName + "] last row id = " + array[array.Count-1].id);
			}
		}
		
		private static bool isArrayType(string type)
		{
			// A type string counts as an array when it contains both brackets.
			return type.Contains("[") && type.Contains("]");
		}
		
		/// <summary>
		/// Reads and drops one value of an unused column. Types are matched by lowercase prefix,
		/// and an unmatched type reads nothing.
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
		/// Moves forward from realIndex to the column named name, reading the bytes of each column
		/// passed. For example, with the header id, code:string, name, a search for "name" from 1
		/// reads one string and returns 2. An unlisted name skips everything left and returns
		/// Count.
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
		
		
		public static bool GetConfig(int id, out ConfProvince config)
		{
			// On a miss, config becomes null and false is returned.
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
		public static ConfProvince Get(int id)
		{
			// An unknown id yields null.
			ConfProvince ret = null;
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
			// The header lists stay; Parse replaces them on its next run.
			dic.Clear();
			array.Clear();
			resLoaded = false;
		}
		
		private static void Add_Province(Utils.ReadStream rs)
		{
			int up;
			// The index starts at -1 so that the first step lands on column 0.
			int realIndex = -1;
			realIndex++;//id
			realIndex = checkInvalid(rs, realIndex, "id");
			int local_id = rs.ReadInt();
			realIndex++;//name
			realIndex = checkInvalid(rs, realIndex, "name");
			string local_name = rs.ReadString();
			realIndex++;//end
			// The empty name consumes all trailing columns, leaving the stream on the next row.
			realIndex = checkInvalid(rs, realIndex, "");
			ConfProvince temp = new ConfProvince(local_id, local_name);
			// A repeated id throws from Dictionary.Add and stops the load.
			dic.Add(local_id, temp);
			array.Add(temp);
		}
		#endregion
		
		public static bool resLoaded = false;
		/// <summary>
		/// The rows are kept in file order; Parse logs the last id.
		/// </summary>
		public static List<ConfProvince> array = new List<ConfProvince>();
		public static Dictionary<int, ConfProvince> dic = new Dictionary<int, ConfProvince>();
		/// <summary>
		/// Parse refills this list and checkInvalid reads it by index.
		/// </summary>
		private static List<string> data_name_list = new List<string>();
		private static List<string> data_type_list = new List<string>();
	}		
}
