/*
 * Reads the "levelshow" text asset into ConfLevelShow rows and keeps them in static fields for the
 * whole program. Parse verifies the table name, appends the column names and types, and reads each
 * row with Add_LevelShow. Add_LevelShow pulls seven named columns and lets checkInvalid discard
 * any others it meets. The header walk relies on the wanted columns appearing in the file in the
 * same order that Add_LevelShow reads them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;
namespace IxroLia
{
[System.Serializable]
public class ConfLevelShow
{
	public int id;
	public int diff;
	public int isBossTutorial;
	public string bossTutorialName;
	public int isHave;
	public string newElement;
	public int newElementId;

    public ConfLevelShow() { }

    public ConfLevelShow(int id, int diff, int isBossTutorial, string bossTutorialName, int isHave, string newElement, int newElementId)
    {
		this.id = id;
		this.diff = diff;
		this.isBossTutorial = isBossTutorial;
		this.bossTutorialName = bossTutorialName;
		this.isHave = isHave;
		this.newElement = newElement;
		this.newElementId = newElementId;
    }

    public static void Load(AssetBundleData data)
    {
        TextAsset ta = data.getAsset<TextAsset>("levelshow");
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
        // The check uses an exact, case-sensitive string comparison.
        if (name != "ConfLevelShow")
        {
            Logger.LogWarn("invalid file flag" + name);
            return;
        } 
        int invalidCount = rs.ReadShort();
        for (int i = 0; i < invalidCount; i++)
        {
            data_name_list.Add(rs.ReadString(true));
            data_type_list.Add(rs.ReadString(true));
        }
        // The row count is an int, unlike the short column count read before it.
        int count = rs.ReadInt();
        for (int i = 0; i < count; i++)
        {
            Add_LevelShow(rs);
        }
        resLoaded = true;
        if (array.Count > 0)
        {
            // Reports the id of the final element of array; nothing is logged for an empty table.
            Logger.Log("data name [" + name + "] last row id = " + array[array.Count - 1].id);
        }
    }
    static bool isArrayType(string type)
    {
        // Example: "float[]" counts as an array; "float" does not.
        return type.Contains("[") && type.Contains("]");
    }
    private static void readInvalid(ReadStream rs, string type)
    { 
        // A skipped string is read with the same ReadString(true) call used for wanted string
        // columns.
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
        // Example: with header id, x, diff, where x has type "short[]", searching for "diff" from
        // 1 reads a short count, say 2, then two shorts, and returns 2.
        while (realIndex < ConfLevelShow.data_name_list.Count && ConfLevelShow.data_name_list[realIndex] != name)
        {
            string type = ConfLevelShow.data_type_list[realIndex];
            if (isArrayType(ConfLevelShow.data_type_list[realIndex]))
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
    public static bool GetConfig(int id, out ConfLevelShow config)
    {
        // Gives false and a null config when the id is absent.
        if (dic.TryGetValue(id, out config))
        {
            return true;
        }
        return false;
    }
    public static ConfLevelShow Get(int id)
    {
        ConfLevelShow value;
        if (dic.TryGetValue(id, out value))
        {
            return value;
        }
		return null;
	}
	/// <summary>
	/// The header lists are cleared too, so reparsing starts from an empty header.
	/// </summary>
	public static void Clear()
	{
		dic.Clear();
		array.Clear();
		data_name_list.Clear();
		data_type_list.Clear();
		// resLoaded goes back to false so callers can tell that the tables are empty.
		resLoaded = false;
	}
    private static void Add_LevelShow(ReadStream rs)
    {
        int index = -1;
        index++;
        // Each ++ after a read moves the index past the column just taken, so the next search
        // starts at the following header entry.
        index = checkInvalid(rs, index, "id");
        System.Int32 id = rs.ReadInt();
        index++;
        index = checkInvalid(rs, index, "diff");
        System.Int32 diff = rs.ReadInt();
        index++;
        index = checkInvalid(rs, index, "isBossTutorial");
        System.Int32 isBossTutorial = rs.ReadInt();
        index++;
        index = checkInvalid(rs, index, "bossTutorialName");
        System.String bossTutorialName = rs.ReadString(true);
        index++;
        index = checkInvalid(rs, index, "isHave");
        System.Int32 isHave = rs.ReadInt();
        index++;
        index = checkInvalid(rs, index, "newElement");
        System.String newElement = rs.ReadString(true);
        index++;
        index = checkInvalid(rs, index, "newElementId");
        System.Int32 newElementId = rs.ReadInt();
        index++;
        // Trailing columns after newElementId are dropped here so the next row lines up.
        index = checkInvalid(rs, index, "");

        ConfLevelShow data = new ConfLevelShow(id, diff, isBossTutorial, bossTutorialName, isHave, newElement, newElementId);
        // Dictionary.Add throws for an id already loaded, so Parse must not run twice without
        // Clear.
        dic.Add(id, data);
        array.Add(data);
    }
    public static bool resLoaded = false;
    public static List<ConfLevelShow> array = new List<ConfLevelShow>();
    public static Dictionary<int, ConfLevelShow> dic = new Dictionary<int, ConfLevelShow>();
    private static List<string> data_name_list = new List<string>();
    private static List<string> data_type_list = new List<string>();
}
}
