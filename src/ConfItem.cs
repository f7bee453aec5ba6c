/*
 * Fills static ConfItem tables from the "item" text asset. Parse checks the table name, reads a
 * column header and a row count, then calls Add_Item for each row. Add_Item walks the header with
 * a running index, reading its ten columns by name and letting checkInvalid discard any column it
 * does not use. Rows are looked up by id through dic, while array keeps them in file order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;
namespace IxroLia
{
[System.Serializable]
public class ConfItem
{
	public int id;
	public string itemName;
	public string minIcon;
	public string maxIcon;
	public int originalId;
	public int timeLimit;
	public int cost;
	public int costWay;
	public string timeIcon;
	public int describe;

    public ConfItem() { }

    public ConfItem(int id, string itemName, string minIcon, string maxIcon, int originalId, int timeLimit, int cost, int costWay, string timeIcon, int describe)
    {
		this.id = id;
		this.itemName = itemName;
		this.minIcon = minIcon;
		this.maxIcon = maxIcon;
		this.originalId = originalId;
		this.timeLimit = timeLimit;
		this.cost = cost;
		this.costWay = costWay;
		this.timeIcon = timeIcon;
		this.describe = describe;
    }

    public static void Load(AssetBundleData data)
    {
        TextAsset ta = data.getAsset<TextAsset>("item");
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
        // The string after the leading int must equal "ConfItem", otherwise nothing is parsed.
        if (name != "ConfItem")
        {
            Logger.LogWarn("invalid file flag" + name);
            return;
        } 
        // Header indices start at 0 only when these lists are empty on entry, as on the first
        // Parse or after Clear.
        int invalidCount = rs.ReadShort();
        for (int i = 0; i < invalidCount; i++)
        {
            data_name_list.Add(rs.ReadString(true));
            data_type_list.Add(rs.ReadString(true));
        }
        // Rows are read back to back, so each Add_Item call must consume exactly one row for the
        // next row to start in the right place.
        int count = rs.ReadInt();
        for (int i = 0; i < count; i++)
        {
            Add_Item(rs);
        }
        resLoaded = true;
        if (array.Count > 0)
        {
            Logger.Log("data name [" + name + "] last row id = " + array[array.Count - 1].id);
        }
    }
    static bool isArrayType(string type)
    {
        return type.Contains("[") && type.Contains("]");
    }
    private static void readInvalid(ReadStream rs, string type)
    { 
        // Matching ignores case, so "Bool" reads a bool; an unlisted type such as "char" reads
        // nothing.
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
        // realIndex never goes back, so a column wanted later in Add_Item must come after the
        // earlier ones in the header.
        while (realIndex < ConfItem.data_name_list.Count && ConfItem.data_name_list[realIndex] != name)
        {
            string type = ConfItem.data_type_list[realIndex];
            if (isArrayType(ConfItem.data_type_list[realIndex]))
            {
                // The element count is a short, read once before the elements.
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
    public static bool GetConfig(int id, out ConfItem config)
    {
        // TryGetValue sets config to null on a miss.
        if (dic.TryGetValue(id, out config))
        {
            return true;
        }
        return false;
    }
    public static ConfItem Get(int id)
    {
        ConfItem value;
        if (dic.TryGetValue(id, out value))
        {
            return value;
        }
		return null;
	}
	/// <summary>
	/// The header lists are emptied by Clear along with the rows.
	/// </summary>
	public static void Clear()
	{
		dic.Clear();
		array.Clear();
		data_name_list.Clear();
		data_type_list.Clear();
		resLoaded = false;
	}
    private static void Add_Item(ReadStream rs)
    {
        int index = -1;
        index++;
        // With a header that matches the ten columns exactly, every checkInvalid here returns its
        // index at once, and index ends at 10, the header length.
        index = checkInvalid(rs, index, "id");
        System.Int32 id = rs.ReadInt();
        index++;
        index = checkInvalid(rs, index, "itemName");
        System.String itemName = rs.ReadString(true);
        index++;
        index = checkInvalid(rs, index, "minIcon");
        System.String minIcon = rs.ReadString(true);
        index++;
        index = checkInvalid(rs, index, "maxIcon");
        System.String maxIcon = rs.ReadString(true);
        index++;
        index = checkInvalid(rs, index, "originalId");
        // originalId, timeLimit, cost, costWay and describe are read as ints, and itemName,
        // minIcon, maxIcon and timeIcon as strings, whatever type the header names for them.
        System.Int32 originalId = rs.ReadInt();
        index++;
        index = checkInvalid(rs, index, "timeLimit");
        System.Int32 timeLimit = rs.ReadInt();
        index++;
        index = checkInvalid(rs, index, "cost");
        System.Int32 cost = rs.ReadInt();
        index++;
        index = checkInvalid(rs, index, "costWay");
        System.Int32 costWay = rs.ReadInt();
        index++;
        index = checkInvalid(rs, index, "timeIcon");
        System.String timeIcon = rs.ReadString(true);
        index++;
        index = checkInvalid(rs, index, "describe");
        System.Int32 describe = rs.ReadInt();
        index++;
        // Skips columns after describe so the stream ends on the next row's first byte.
        index = checkInvalid(rs, index, "");

        ConfItem data = new ConfItem(id, itemName, minIcon, maxIcon, originalId, timeLimit, cost, costWay, timeIcon, describe);
        // A repeated id throws from Dictionary.Add after the row's bytes have been read, and the
        // exception ends Parse before resLoaded is set.
        dic.Add(id, data);
        array.Add(data);
    }
    public static bool resLoaded = false;
    public static List<ConfItem> array = new List<ConfItem>();
    public static Dictionary<int, ConfItem> dic = new Dictionary<int, ConfItem>();
    private static List<string> data_name_list = new List<string>();
    private static List<string> data_type_list = new List<string>();
}
}
