/*
 * Loads the mail table from a binary asset and serves its rows by integer id. Parse checks the
 * table tag and reads the column header. It then builds one ConfMail per row through Add_Mail,
 * whose calls to checkInvalid skip columns the class does not hold so the reads stay aligned. Each
 * row is stored both in array, in file order, and in dic, the map behind Get and GetConfig. Clear
 * empties both collections and resets resLoaded.
 */
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using UnityEngine;

namespace IxroLia
{
	/// <summary>
	/// 邮件表.(自动生成)
	/// </summary>
	[Serializable]
	public class ConfMail
	{
		/// <summary>
		/// 邮件id.
		/// </summary>
		public int id;
		
		/// <summary>
		/// 邮件标题.
		/// </summary>
		public string title;
		
		/// <summary>
		/// 邮件内容.
		/// </summary>
		public string content;
		
		/// <summary>
		/// 发件人.
		/// </summary>
		public string sender;
		
		/// <summary>
		/// 0--不限时间.
		/// </summary>
		public int limitTime;
		
		/// <summary>
		/// 是否可以手动删除.
		/// </summary>
		public bool manualRemove;
		
		
		public ConfMail()
		{
		}
		
		public ConfMail(int id, string title, string content, string sender, int limitTime, bool manualRemove)
		{
			this.id = id;
			this.title = title;
			this.content = content;
			this.sender = sender;
			this.limitTime = limitTime;
			this.manualRemove = manualRemove;
		}
		
		public static void Load(AssetBundleData data)
		{
			TextAsset ta = data.getAsset<TextAsset>("mail");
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
			
			// The value is discarded; this read only moves the stream forward.
			rs.ReadInt();//header len
			string dataName = rs.ReadString();
			// A wrong tag stops here, before the header lists are touched.
			if(dataName != "ConfMail")
			{
				Logger.LogWarn("invalid file flag" + dataName);
				return;
			}
			
			int nameCnt = rs.ReadShort();
			// The column name and type lists are emptied before each Parse fills them.
			data_name_list.Clear();
			data_type_list.Clear();
			for(int i = 0 ; i < nameCnt ; i++)
			{
				data_name_list.Add(rs.ReadString());
				data_type_list.Add(rs.ReadString());
			}
			
			// The row count is read after the whole header, and the rows follow directly.
			int size = rs.ReadInt();
			for(int i = 0; i < size; i++)
			{
				Add_Mail(rs);
			}
			// This is set even if no rows were read.
			resLoaded = true;
			if (array.Count > 0)
			{
				Logger.Log("data name [" + dataName + "] last row id = " + array[array.Count-1].id);
			}
		}
		
		private static bool isArrayType(string type)
		{
			// Bracket presence alone decides array handling in checkInvalid.
			return type.Contains("[") && type.Contains("]");
		}
		
		/// <summary>
		/// Reads one value of a skipped column so the stream stays aligned. Bool columns use
		/// ReadBool, whose width ReadStream decides. Types are matched by lowercase prefix, and a
		/// type that matches no branch reads nothing.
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
		/// Moves forward through the header until it reaches name, reading each passed column by
		/// its type. An array column is a short count followed by elements. For example, with the
		/// header id, title, flag:byte, content, a search for "content" from 2 reads one byte and
		/// returns 3. If name is not listed, the search returns Count after skipping all the rest.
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
		
		
		public static bool GetConfig(int id, out ConfMail config)
		{
			// A missing id leaves config null and returns false.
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
		public static ConfMail Get(int id)
		{
			// The caller gets null for an unknown id.
			ConfMail ret = null;
			if(dic.TryGetValue(id, out ret))
			{
				return ret;
			}
			return null;
		}
		#endregion
		
		#region push
		/// <summary>
		/// The header lists stay in place here; Parse clears them itself before refilling.
		/// </summary>
		public static void Clear()
		{
			dic.Clear();
			array.Clear();
			resLoaded = false;
		}
		
		private static void Add_Mail(Utils.ReadStream rs)
		{
			int up;
			// realIndex follows the header column the stream is positioned at and is bumped once
			// per known field.
			int realIndex = -1;
			realIndex++;//id
			realIndex = checkInvalid(rs, realIndex, "id");
			int local_id = rs.ReadInt();
			realIndex++;//title
			realIndex = checkInvalid(rs, realIndex, "title");
			string local_title = rs.ReadString();
			realIndex++;//content
			realIndex = checkInvalid(rs, realIndex, "content");
			string local_content = rs.ReadString();
			realIndex++;//sender
			realIndex = checkInvalid(rs, realIndex, "sender");
			string local_sender = rs.ReadString();
			realIndex++;//limitTime
			realIndex = checkInvalid(rs, realIndex, "limitTime");
			// limitTime is stored exactly as read, with no unit conversion.
			int local_limitTime = rs.ReadInt();
			realIndex++;//manualRemove
			realIndex = checkInvalid(rs, realIndex, "manualRemove");
			// This is the one bool field in the row, read with ReadBool.
			bool local_manualRemove = rs.ReadBool();
			realIndex++;//end
			// Searching for the empty name reads away every trailing unknown column, so the next
			// row starts at its id.
			realIndex = checkInvalid(rs, realIndex, "");
			ConfMail temp = new ConfMail(local_id, local_title, local_content, local_sender, local_limitTime, local_manualRemove);
			// A repeated id makes Dictionary.Add throw, ending the load with this row not added.
			dic.Add(local_id, temp);
			array.Add(temp);
		}
		#endregion
		
		public static bool resLoaded = false;
		/// <summary>
		/// The rows are kept in file order; Parse logs the last one's id.
		/// </summary>
		public static List<ConfMail> array = new List<ConfMail>();
		public static Dictionary<int, ConfMail> dic = new Dictionary<int, ConfMail>();
		/// <summary>
		/// This list is filled by Parse and read by checkInvalid; its indices match those of
		/// data_type_list.
		/// </summary>
		private static List<string> data_name_list = new List<string>();
		private static List<string> data_type_list = new List<string>();
	}		
}
