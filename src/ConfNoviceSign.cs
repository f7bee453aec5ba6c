/*
 * Loads the novice sign-in table, where each row is an id with two integer arrays, from a binary
 * asset into static lookups. Parse validates the tag, rebuilds the header lists and calls
 * Add_NoviceSign for each row. checkInvalid steps over columns the class does not read, keeping
 * the stream aligned. In the stream, an array field is a 16-bit count followed by that many ints.
 * Results go into array in file order and into dic for Get and GetConfig.
 */
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
	/// <summary>
	/// 新手七日签到配置表.
	/// </summary>
	[Serializable]
	public class ConfNoviceSign
	{
		/// <summary>
		/// 天数1~7天.
		/// </summary>
		public int id;
		
		/// <summary>
		/// 道具编号-英雄碎片ID.
		/// </summary>
		public int[] itemid;
		
		/// <summary>
		/// 奖励数量.
		/// </summary>
		public int[] Num;
		
		
		public ConfNoviceSign()
		{
		}
		
		public ConfNoviceSign(int id, int[] itemid, int[] Num)
		{
			this.id = id;
			this.itemid = itemid;
			this.Num = Num;
		}
		
		public static void Load(AssetBundleData data)
		{
			TextAsset ta = data.getAsset<TextAsset>("novicesign");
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
			
			// The header length is read and ignored.
			rs.ReadInt();//header len
			string dataName = rs.ReadString();
			// A mismatched tag logs a warning and leaves the existing rows and flag alone.
			if(dataName != "ConfNoviceSign")
			{
				Logger.LogWarn("invalid file flag" + dataName);
				return;
			}
			
			int nameCnt = rs.ReadShort();
			// Names and types are rebuilt on every Parse.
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
				Add_NoviceSign(rs);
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
			// A column counts as an array when its type string has both brackets.
			return type.Contains("[") && type.Contains("]");
		}
		
		/// <summary>
		/// Consumes one value of an unused column. Lowercase prefix matching sends the elements of
		/// "int[]" to the int branch, and an unmatched type reads no bytes.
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
		/// Skips forward from realIndex to the column called name, reading each passed column's
		/// bytes. Array columns read a short count and then that many elements. For example, a
		/// search for "itemid" from index 1 over the header id, day:int, itemid reads one int and
		/// returns 2. A name that is not listed ends the search at Count.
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
		
		
		public static bool GetConfig(int id, out ConfNoviceSign config)
		{
			// On a miss, false is returned and config is null.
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
		public static ConfNoviceSign Get(int id)
		{
			// An unknown day id returns null.
			ConfNoviceSign ret = null;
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
			// The header lists are kept because Parse clears them before reading.
			dic.Clear();
			array.Clear();
			resLoaded = false;
		}
		
		private static void Add_NoviceSign(Utils.ReadStream rs)
		{
			// arrayCnt is reused, and it is reset from its own count just before each array is
			// allocated.
			int arrayCnt;
			int realIndex = -1;
			realIndex++;//id
			realIndex = checkInvalid(rs, realIndex, "id");
			int local_id = rs.ReadInt();
			realIndex++;//itemid
			realIndex = checkInvalid(rs, realIndex, "itemid");
			// A count of zero yields an empty array. A negative short makes the array allocation
			// throw OverflowException.
			arrayCnt = rs.ReadShort();
			int[] local_itemid = new int[arrayCnt];
			for(int i = 0 ; i < arrayCnt ; i++)
			{
				// The elements are read as ints here whatever the header type string says; the
				// type strings only matter for skipped columns.
				local_itemid[i] = rs.ReadInt();
			}
			realIndex++;//Num
			realIndex = checkInvalid(rs, realIndex, "Num");
			// Num gets its own count, and nothing here checks that it matches the length of
			// itemid.
			arrayCnt = rs.ReadShort();
			int[] local_Num = new int[arrayCnt];
			for(int i = 0 ; i < arrayCnt ; i++)
			{
				local_Num[i] = rs.ReadInt();
			}
			realIndex++;//end
			// The empty name skips any trailing columns so the next row begins aligned.
			realIndex = checkInvalid(rs, realIndex, "");
			ConfNoviceSign temp = new ConfNoviceSign(local_id, local_itemid, local_Num);
			// A repeated day id throws from Dictionary.Add and halts the parse.
			dic.Add(local_id, temp);
			array.Add(temp);
		}
		#endregion
		
		public static bool resLoaded = false;
		/// <summary>
		/// The rows are kept in file order; Parse logs the id of the last one.
		/// </summary>
		public static List<ConfNoviceSign> array = new List<ConfNoviceSign>();
		public static Dictionary<int, ConfNoviceSign> dic = new Dictionary<int, ConfNoviceSign>();
		/// <summary>
		/// Entries line up by index with data_type_list and are rebuilt each Parse.
		/// </summary>
		private static List<string> data_name_list = new List<string>();
		private static List<string> data_type_list = new List<string>();
	}		
}
