/*
 * Loads the share-screen table from a binary asset into static lookups keyed by integer id. Each
 * row mixes scalar fields with two int arrays and a string array. Parse checks the table tag,
 * appends the column header to the shared name and type lists and builds each row through
 * Add_Share. In that method, checkInvalid skips columns the class does not hold, and each array is
 * read as a 16-bit count followed by its elements. Rows go into array in file order and into dic
 * for Get and GetConfig.
 */
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
	/// <summary>
	/// 分享界面配置表.(自动生成)
	/// </summary>
	[Serializable]
	public class ConfShare
	{
		/// <summary>
		/// 分享界面唯一键.
		/// </summary>
		public int id;
		
		/// <summary>
		/// 分享界面来源.
		/// </summary>
		public string source;
		
		/// <summary>
		/// 领奖界面奖励的类型{1_金币,2_钻石...}.
		/// </summary>
		public int[] rewardKeys;
		
		/// <summary>
		/// 领奖界面奖励的数量{金币数,钻石数...}.
		/// </summary>
		public int[] rewardCounts;
		
		/// <summary>
		/// 分享界面背景名称.
		/// </summary>
		public string bgName;
		
		/// <summary>
		/// 分享界面3个随机描述备选数组.
		/// </summary>
		public string[] shareDesArray;
		
		
		public ConfShare()
		{
		}
		
		public ConfShare(int id, string source, int[] rewardKeys, int[] rewardCounts, string bgName, string[] shareDesArray)
		{
			this.id = id;
			this.source = source;
			this.rewardKeys = rewardKeys;
			this.rewardCounts = rewardCounts;
			this.bgName = bgName;
			this.shareDesArray = shareDesArray;
		}
		
		public static void Load(AssetBundleData data)
		{
			TextAsset ta = data.getAsset<TextAsset>("share");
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
			
			// The header length is discarded; this read only moves the stream forward.
			rs.ReadInt();//header len
			string dataName = rs.ReadString();
			// A wrong tag returns before the header lists are appended to.
			if(dataName != "ConfShare")
			{
				Logger.LogWarn("invalid file flag" + dataName);
				return;
			}
			
			int nameCnt = rs.ReadShort();
			// The name and type lists accumulate across loads until Clear empties them.
			for(int i = 0 ; i < nameCnt ; i++)
			{
				data_name_list.Add(rs.ReadString());
				data_type_list.Add(rs.ReadString());
			}
			
			int size = rs.ReadInt();
			for(int i = 0; i < size; i++)
			{
				Add_Share(rs);
			}
			// This is set once all rows are read, even if there were none.
			resLoaded = true;
			if (array.Count > 0)
			{
				Logger.Log("data name [" + dataName + "] last row id = " + array[array.Count-1].id);
			}
		}
		
		private static bool isArrayType(string type)
		{
			// Both brackets must appear for a type to be handled as an array.
			return type.Contains("[") && type.Contains("]");
		}
		
		/// <summary>
		/// Consumes one value of a column the class does not keep. Matching is by lowercase prefix,
		/// so array element types fall into their base branch, and an unmatched type reads nothing.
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
		/// Finds the first column at or after realIndex named name, reading away each column
		/// passed. For example, with the header id, source, tags:int[], rewardKeys, a search for
		/// "rewardKeys" from 2 reads a short count and that many ints, then returns 3. A missing
		/// name returns Count after skipping the rest.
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
		
		
		public static bool GetConfig(int id, out ConfShare config)
		{
			// A miss leaves config null and returns false.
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
		public static ConfShare Get(int id)
		{
			// Returns null when no row has this id.
			ConfShare ret = null;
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
			dic.Clear();
			array.Clear();
			// In this class the header lists are emptied only here, so Clear before Load keeps the
			// column indices starting at zero.
			data_name_list.Clear();
			data_type_list.Clear();
			resLoaded = false;
		}
		
		private static void Add_Share(Utils.ReadStream rs)
		{
			int arrayCnt;
			int realIndex = -1;
			realIndex++;//id
			realIndex = checkInvalid(rs, realIndex, "id");
			int local_id = rs.ReadInt();
			realIndex++;//source
			realIndex = checkInvalid(rs, realIndex, "source");
			string local_source = rs.ReadString();
			realIndex++;//rewardKeys
			realIndex = checkInvalid(rs, realIndex, "rewardKeys");
			// rewardKeys and rewardCounts each carry their own count, and nothing here checks that
			// their lengths match.
			arrayCnt = rs.ReadShort();
			int[] local_rewardKeys = new int[arrayCnt];
			for(int i = 0 ; i < arrayCnt ; i++)
			{
				local_rewardKeys[i] = rs.ReadInt();
			}
			realIndex++;//rewardCounts
			realIndex = checkInvalid(rs, realIndex, "rewardCounts");
			arrayCnt = rs.ReadShort();
			// A negative count makes the array allocation throw OverflowException.
			int[] local_rewardCounts = new int[arrayCnt];
			for(int i = 0 ; i < arrayCnt ; i++)
			{
				local_rewardCounts[i] = rs.ReadInt();
			}
			realIndex++;//bgName
			realIndex = checkInvalid(rs, realIndex, "bgName");
			string local_bgName = rs.ReadString();
			realIndex++;//shareDesArray
			realIndex = checkInvalid(rs, realIndex, "shareDesArray");
			// The string array is read with the no-argument ReadString, the same call used for
			// scalar strings, whereas skipped string columns use ReadString(true).
			arrayCnt = rs.ReadShort();
			string[] local_shareDesArray = new string[arrayCnt];
			for(int i = 0 ; i < arrayCnt ; i++)
			{
				local_shareDesArray[i] = rs.ReadString();
			}
			realIndex++;//end
			// The empty name reads away any trailing columns so the next row starts aligned.
			realIndex = checkInvalid(rs, realIndex, "");
			ConfShare temp = new ConfShare(local_id, local_source, local_rewardKeys, local_rewardCounts, local_bgName, local_shareDesArray);
			// A repeated id throws from Dictionary.Add, which ends the parse with the earlier rows
			// kept.
			dic.Add(local_id, temp);
			array.Add(temp);
		}
		#endregion
		
		public static bool resLoaded = false;
		/// <summary>
		/// The rows are kept in file order; Parse logs the last id.
		/// </summary>
		public static List<ConfShare> array = new List<ConfShare>();
		public static Dictionary<int, ConfShare> dic = new Dictionary<int, ConfShare>();
		/// <summary>
		/// This list grows with every Parse and is emptied only by Clear; checkInvalid reads it by
		/// index.
		/// </summary>
		private static List<string> data_name_list = new List<string>();
		private static List<string> data_type_list = new List<string>();
	}		
}
