/*
 * Loads the "language" text asset into ConfLanguage rows of id, key and desStr and keeps them in
 * static fields. After checking the stored table name, Parse saves the column header and reads
 * count rows through Add_Language. Add_Language finds the id, key and desStr columns by name and
 * uses checkInvalid to skip every other column. Rows can then be fetched by id with Get or
 * GetConfig, or walked in file order through array.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;
namespace IxroLia
{
[System.Serializable]
public class ConfLanguage
{
	public int id;
	public string key;
	public string desStr;

    public ConfLanguage() { }

    public ConfLanguage(int id, string key, string desStr)
    {
		this.id = id;
		this.key = key;
		this.desStr = desStr;
    }

    public static void Load(AssetBundleData data)
    {
        TextAsset ta = data.getAsset<TextAsset>("language");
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
        // A wrong table name is logged as a warning, and the method returns with nothing added.
        if (name != "ConfLanguage")
        {
            Logger.LogWarn("invalid file flag" + name);
            return;
        } 
        // invalidCount is the number of header columns, each given as a name string and a type
        // string.
        int invalidCount = rs.ReadShort();
        for (int i = 0; i < invalidCount; i++)
        {
            data_name_list.Add(rs.ReadString(true));
            data_type_list.Add(rs.ReadString(true));
        }
        int count = rs.ReadInt();
        for (int i = 0; i < count; i++)
        {
            Add_Language(rs);
        }
        resLoaded = true;
        if (array.Count > 0)
        {
            // Logged only when at least one row exists, since array[array.Count - 1] would throw
            // on an empty list.
            Logger.Log("data name [" + name + "] last row id = " + array[array.Count - 1].id);
        }
    }
    static bool isArrayType(string type)
    {
        // Example: "int[]" and "[string]" count as arrays; "int" does not.
        return type.Contains("[") && type.Contains("]");
    }
    private static void readInvalid(ReadStream rs, string type)
    { 
        // A skipped "long" column reads a long, a "double" column a double, and so on; unknown
        // types leave the stream where it is.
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
        // Stops on the first header entry equal to name and leaves that column's value for the
        // caller to read.
        while (realIndex < ConfLanguage.data_name_list.Count && ConfLanguage.data_name_list[realIndex] != name)
        {
            string type = ConfLanguage.data_type_list[realIndex];
            if (isArrayType(ConfLanguage.data_type_list[realIndex]))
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
    public static bool GetConfig(int id, out ConfLanguage config)
    {
        // Returns false and a null config when the id is unknown.
        if (dic.TryGetValue(id, out config))
        {
            return true;
        }
        return false;
    }
    public static ConfLanguage Get(int id)
    {
        ConfLanguage value;
        if (dic.TryGetValue(id, out value))
        {
            return value;
        }
		return null;
	}
	/// <summary>
	/// Also empties data_name_list and data_type_list, so the next Parse reads a fresh header.
	/// </summary>
	public static void Clear()
	{
		dic.Clear();
		array.Clear();
		data_name_list.Clear();
		data_type_list.Clear();
		resLoaded = false;
	}
    private static void Add_Language(ReadStream rs)
    {
        int index = -1;
        index++;
        // index starts at -1, and the ++ makes it 0, the first header position, before the first
        // search.
        index = checkInvalid(rs, index, "id");
        System.Int32 id = rs.ReadInt();
        index++;
        index = checkInvalid(rs, index, "key");
        System.String key = rs.ReadString(true);
        index++;
        index = checkInvalid(rs, index, "desStr");
        System.String desStr = rs.ReadString(true);
        index++;
        // Any header columns after desStr are read here and dropped, unless one is named "".
        index = checkInvalid(rs, index, "");

        ConfLanguage data = new ConfLanguage(id, key, desStr);
        // Only id is used as a key; key and desStr are stored but not indexed.
        dic.Add(id, data);
        array.Add(data);
    }
    public static bool resLoaded = false;
    public static List<ConfLanguage> array = new List<ConfLanguage>();
    public static Dictionary<int, ConfLanguage> dic = new Dictionary<int, ConfLanguage>();
    private static List<string> data_name_list = new List<string>();
    private static List<string> data_type_list = new List<string>();
}
}
