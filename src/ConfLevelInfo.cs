/*
 * Turns the "levelinfo" text asset into ConfLevelInfo rows held in the static array and dic
 * fields. Parse checks that the data names the ConfLevelInfo table, collects the column names and
 * types, and reads each row with Add_LevelInfo. Add_LevelInfo reads twelve columns in a fixed
 * order and uses checkInvalid to move past header columns it does not take, so the file may carry
 * extra columns between or after them. Each wanted column is read as the int or string that
 * Add_LevelInfo fixes for it, whatever type the header gives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;
namespace IxroLia
{
[System.Serializable]
public class ConfLevelInfo
{
	public int id;
	public string level;
	public string levelTitle;
	public int minLevel;
	public int maxLevel;
	public string bg1;
	public string bg2;
	public string bg3;
	public string bg4;
	public int isOpen;
	public string rewardTypes;
	public string rewardNums;

    public ConfLevelInfo() { }

    public ConfLevelInfo(int id, string level, string levelTitle, int minLevel, int maxLevel, string bg1, string bg2, string bg3, string bg4, int isOpen, string rewardTypes, string rewardNums)
    {
		this.id = id;
		this.level = level;
		this.levelTitle = levelTitle;
		this.minLevel = minLevel;
		this.maxLevel = maxLevel;
		this.bg1 = bg1;
		this.bg2 = bg2;
		this.bg3 = bg3;
		this.bg4 = bg4;
		this.isOpen = isOpen;
		this.rewardTypes = rewardTypes;
		this.rewardNums = rewardNums;
    }

    public static void Load(AssetBundleData data)
    {
        TextAsset ta = data.getAsset<TextAsset>("levelinfo");
        Parse(ta);
    }
    private static void Parse(TextAsset ta)
    {
        if (ta == null)
        {
            Logger.LogError("text asset is null");
            return;
        }
        byte[] rawData = ta.bytes;
        ReadStream rs = new ReadStream(rawData);
        int flag = rs.ReadInt();
        string name = rs.ReadString(true);
        // On a mismatch no header or rows are read, and resLoaded is left as it was.
        if (name != "ConfLevelInfo")
        {
            Logger.LogWarn("invalid file flag" + name);
            return;
        } 
        int invalidCount = rs.ReadShort();
        for (int i = 0; i < invalidCount; i++)
        {
            // The name and type for a column are read together, so both lists always have the same
            // length.
            data_name_list.Add(rs.ReadString(true));
            data_type_list.Add(rs.ReadString(true));
        }
        int count = rs.ReadInt();
        for (int i = 0; i < count; i++)
        {
            Add_LevelInfo(rs);
        }
        // Set even when count is zero, so an empty table still counts as loaded.
        resLoaded = true;
        if (array.Count > 0)
        {
            Logger.Log("data name [" + name + "] last row id = " + array[array.Count - 1].id);
        }
    }
    static bool isArrayType(string type)
    {
        // Contains finds the brackets anywhere, so "int[3]" also counts as an array and is read
        // with a short length prefix.
        return type.Contains("[") && type.Contains("]");
    }
    private static void readInvalid(ReadStream rs, string type)
    { 
        // A column whose type matches none of these prefixes reads no bytes.
        if (type.ToLower().StartsWith("bool"))
        {
            rs.ReadBool();
        } else if (type.ToLower().StartsWith("byte"))
        {
            rs.ReadByte();
        }
        else if (type.ToLower().StartsWith("short"))
        {
            rs.ReadShort();
        }
        else if (type.ToLower().StartsWith("int"))
        {
            rs.ReadInt();
        }
        else if (type.ToLower().StartsWith("long"))
        {
            rs.ReadLong();
        }
        else if (type.ToLower().StartsWith("float"))
        {
            rs.ReadFloat();
        }
        else if (type.ToLower().StartsWith("double"))
        {
            rs.ReadDouble();
        }
        else if (type.ToLower().StartsWith("string"))
        {
            rs.ReadString(true);
        }
    }

    private static int checkInvalid(ReadStream rs, int realIndex, string name)
    {
        // The realIndex bound stops the search at the end of the header; if name is not found, the
        // return value equals data_name_list.Count.
        while (realIndex < ConfLevelInfo.data_name_list.Count && ConfLevelInfo.data_name_list[realIndex] != name)
        {
            string type = ConfLevelInfo.data_type_list[realIndex];
            if (isArrayType(ConfLevelInfo.data_type_list[realIndex]))
            {
                // The short count comes first; a count of 0 reads no elements.
                int arrayLength = rs.ReadShort();
                for (int j = 0; j < arrayLength; ++j)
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
    public static bool GetConfig(int id, out ConfLevelInfo config)
    {
        // A missing id yields false, with config set to null.
        if (dic.TryGetValue(id, out config))
        {
            return true;
        }
        return false;
    }
    public static ConfLevelInfo Get(int id)
    {
        ConfLevelInfo value;
        if (dic.TryGetValue(id, out value))
        {
            return value;
        }
		return null;
	}
	/// <summary>
	/// The column header lists are reset here too.
	/// </summary>
	public static void Clear()
	{
		dic.Clear();
		array.Clear();
		data_name_list.Clear();
		data_type_list.Clear();
		resLoaded = false;
	}
    private static void Add_LevelInfo(ReadStream rs)
    {
        int index = -1;
        index++;
        // Example: with header id, level, title, levelTitle, where title is an extra string
        // column, "level" matches at 1, and the search for "levelTitle" from 2 drops the title
        // string and returns 3.
        index = checkInvalid(rs, index, "id");
        System.Int32 id = rs.ReadInt();
        index++;
        index = checkInvalid(rs, index, "level");
        System.String level = rs.ReadString(true);
        index++;
        index = checkInvalid(rs, index, "levelTitle");
        System.String levelTitle = rs.ReadString(true);
        index++;
        index = checkInvalid(rs, index, "minLevel");
        System.Int32 minLevel = rs.ReadInt();
        index++;
        index = checkInvalid(rs, index, "maxLevel");
        System.Int32 maxLevel = rs.ReadInt();
        index++;
        index = checkInvalid(rs, index, "bg1");
        System.String bg1 = rs.ReadString(true);
        index++;
        index = checkInvalid(rs, index, "bg2");
        System.String bg2 = rs.ReadString(true);
        index++;
        index = checkInvalid(rs, index, "bg3");
        System.String bg3 = rs.ReadString(true);
        index++;
        index = checkInvalid(rs, index, "bg4");
        System.String bg4 = rs.ReadString(true);
        index++;
        index = checkInvalid(rs, index, "isOpen");
        // isOpen is read as an int and stored unchanged.
        System.Int32 isOpen = rs.ReadInt();
        index++;
        index = checkInvalid(rs, index, "rewardTypes");
        System.String rewardTypes = rs.ReadString(true);
        index++;
        index = checkInvalid(rs, index, "rewardNums");
        System.String rewardNums = rs.ReadString(true);
        index++;
        // After rewardNums, index is 12 for a header of exactly these columns, so this call
        // returns at once; extra trailing columns are dropped.
        index = checkInvalid(rs, index, "");

        ConfLevelInfo data = new ConfLevelInfo(id, level, levelTitle, minLevel, maxLevel, bg1, bg2, bg3, bg4, isOpen, rewardTypes, rewardNums);
        // A duplicate id throws here, and resLoaded is then never set for this parse.
        dic.Add(id, data);
        array.Add(data);
    }
    public static bool resLoaded = false;
    public static List<ConfLevelInfo> array = new List<ConfLevelInfo>();
    public static Dictionary<int, ConfLevelInfo> dic = new Dictionary<int, ConfLevelInfo>();
    private static List<string> data_name_list = new List<string>();
    private static List<string> data_type_list = new List<string>();
}
}
