/*
 * Reads the "guildreward" text asset into ConfGuildReward rows made of an id, a type string, an
 * int Num and a desc string, held in static fields. Parse validates the table name, records the
 * column header, and hands each row to Add_GuildReward. Add_GuildReward uses checkInvalid to line
 * the header up with the four wanted columns and throw away any others. The rows stay until Clear,
 * and a second Parse without Clear fails on the first repeated id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;
namespace IxroLia
{
[System.Serializable]
public class ConfGuildReward
{
	public int id;
	public string type;
	public int Num;
	public string desc;

    public ConfGuildReward() { }

    public ConfGuildReward(int id, string type, int Num, string desc)
    {
		this.id = id;
		this.type = type;
		this.Num = Num;
		this.desc = desc;
    }

    public static void Load(AssetBundleData data)
    {
        TextAsset ta = data.getAsset<TextAsset>("guildreward");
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
        // Parsing stops here without touching the tables if the stored name differs from
        // "ConfGuildReward".
        if (name != "ConfGuildReward")
        {
            Logger.LogWarn("invalid file flag" + name);
            return;
        } 
        // The column count is a short, so the header is read as that many name and type string
        // pairs.
        int invalidCount = rs.ReadShort();
        for (int i = 0; i < invalidCount; i++)
        {
            data_name_list.Add(rs.ReadString(true));
            data_type_list.Add(rs.ReadString(true));
        }
        int count = rs.ReadInt();
        for (int i = 0; i < count; i++)
        {
            Add_GuildReward(rs);
        }
        resLoaded = true;
        // The log shows the id of the last row in array, which after a single load is the last row
        // of the file.
        if (array.Count > 0)
        {
            Logger.Log("data name [" + name + "] last row id = " + array[array.Count - 1].id);
        }
    }
    static bool isArrayType(string type)
    {
        // Both brackets must appear somewhere in the type, e.g. "string[]"; a type with only one
        // bracket counts as a single value.
        return type.Contains("[") && type.Contains("]");
    }
    private static void readInvalid(ReadStream rs, string type)
    { 
        // Only one value is read per call; checkInvalid calls this once for each element of an
        // array column.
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
        // Names are compared exactly and case-sensitively, so a header column "num" would be
        // skipped rather than taken as "Num".
        while (realIndex < ConfGuildReward.data_name_list.Count && ConfGuildReward.data_name_list[realIndex] != name)
        {
            string type = ConfGuildReward.data_type_list[realIndex];
            if (isArrayType(ConfGuildReward.data_type_list[realIndex]))
            {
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
    public static bool GetConfig(int id, out ConfGuildReward config)
    {
        // When the id is missing, config is left null and false is returned.
        if (dic.TryGetValue(id, out config))
        {
            return true;
        }
        return false;
    }
    public static ConfGuildReward Get(int id)
    {
        ConfGuildReward value;
        if (dic.TryGetValue(id, out value))
        {
            return value;
        }
		return null;
	}
	/// <summary>
	/// The column lists are cleared too, so parsing again after Clear reads the header afresh
	/// without keeping the old one.
	/// </summary>
	public static void Clear()
	{
		dic.Clear();
		array.Clear();
		data_name_list.Clear();
		data_type_list.Clear();
		resLoaded = false;
	}
    private static void Add_GuildReward(ReadStream rs)
    {
        int index = -1;
        index++;
        index = checkInvalid(rs, index, "id");
        System.Int32 id = rs.ReadInt();
        index++;
        // Example: with header id, type, Num, desc this returns 1 at once; with an extra int
        // column "weight" before type, it reads and drops that int and returns 2.
        index = checkInvalid(rs, index, "type");
        System.String type = rs.ReadString(true);
        index++;
        index = checkInvalid(rs, index, "Num");
        System.Int32 Num = rs.ReadInt();
        index++;
        index = checkInvalid(rs, index, "desc");
        System.String desc = rs.ReadString(true);
        index++;
        // Drops any columns after desc so the next row starts at the right byte.
        index = checkInvalid(rs, index, "");

        ConfGuildReward data = new ConfGuildReward(id, type, Num, desc);
        // The same object goes into both dic and array, so a change made through one is seen
        // through the other.
        dic.Add(id, data);
        array.Add(data);
    }
    public static bool resLoaded = false;
    public static List<ConfGuildReward> array = new List<ConfGuildReward>();
    public static Dictionary<int, ConfGuildReward> dic = new Dictionary<int, ConfGuildReward>();
    private static List<string> data_name_list = new List<string>();
    private static List<string> data_type_list = new List<string>();
}
}
