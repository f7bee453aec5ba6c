/*
 * Builds the ConfErrorCode table from the "errorcode" text asset of an asset bundle and keeps it
 * in static fields shared by all callers. Load passes the asset to Parse, which checks the stored
 * table name, appends the column header to data_name_list and data_type_list, and calls
 * Add_ErrorCode once per row. Add_ErrorCode reads the id and clientStr columns by name and lets
 * checkInvalid read and drop any other column. Rows go into array in file order and into dic by
 * id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;
namespace IxroLia
{
[System.Serializable]
public class ConfErrorCode
{
	public int id;
	public string clientStr;

    public ConfErrorCode() { }

    public ConfErrorCode(int id, string clientStr)
    {
		this.id = id;
		this.clientStr = clientStr;
    }

    public static void Load(AssetBundleData data)
    {
        TextAsset ta = data.getAsset<TextAsset>("errorcode");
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
        // A name other than "ConfErrorCode" stops parsing before any row is added and leaves
        // resLoaded unchanged.
        if (name != "ConfErrorCode")
        {
            Logger.LogWarn("invalid file flag" + name);
            return;
        } 
        // Each header entry is a column name string followed by its type string, in the order the
        // columns appear in every row.
        int invalidCount = rs.ReadShort();
        for (int i = 0; i < invalidCount; i++)
        {
            data_name_list.Add(rs.ReadString(true));
            data_type_list.Add(rs.ReadString(true));
        }
        int count = rs.ReadInt();
        for (int i = 0; i < count; i++)
        {
            Add_ErrorCode(rs);
        }
        // Reached only after all rows are read, so a null asset or a wrong table name never sets
        // resLoaded.
        resLoaded = true;
        if (array.Count > 0)
        {
            Logger.Log("data name [" + name + "] last row id = " + array[array.Count - 1].id);
        }
    }
    static bool isArrayType(string type)
    {
        // An array column holds a short element count followed by that many elements.
        return type.Contains("[") && type.Contains("]");
    }
    private static void readInvalid(ReadStream rs, string type)
    { 
        // Types match by lower-cased prefix, so "Int" and "int[]" both read an int; a type that
        // matches none of these prefixes reads no bytes.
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
        // Drops columns until it reaches the one called name, then returns its index, or the
        // header length if no later column has that name. Example: with header id, note,
        // clientStr, realIndex 1 and name "clientStr", the note string is read and dropped and 2
        // is returned.
        while (realIndex < ConfErrorCode.data_name_list.Count && ConfErrorCode.data_name_list[realIndex] != name)
        {
            string type = ConfErrorCode.data_type_list[realIndex];
            if (isArrayType(ConfErrorCode.data_type_list[realIndex]))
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
    public static bool GetConfig(int id, out ConfErrorCode config)
    {
        if (dic.TryGetValue(id, out config))
        {
            return true;
        }
        return false;
    }
    public static ConfErrorCode Get(int id)
    {
        ConfErrorCode value;
        if (dic.TryGetValue(id, out value))
        {
            return value;
        }
		return null;
	}
	/// <summary>
	/// Clear also empties the column name and type lists, since Parse only appends to them. A
	/// second load after Clear therefore sees each column once.
	/// </summary>
	public static void Clear()
	{
		dic.Clear();
		array.Clear();
		data_name_list.Clear();
		data_type_list.Clear();
		resLoaded = false;
	}
    private static void Add_ErrorCode(ReadStream rs)
    {
        int index = -1;
        index++;
        // Each checkInvalid returns the header position of the wanted column, and the following ++
        // steps past it once its value is read.
        index = checkInvalid(rs, index, "id");
        System.Int32 id = rs.ReadInt();
        index++;
        index = checkInvalid(rs, index, "clientStr");
        System.String clientStr = rs.ReadString(true);
        index++;
        // Unless a column is named "", this drops every column left after clientStr and leaves the
        // stream at the start of the next row.
        index = checkInvalid(rs, index, "");

        ConfErrorCode data = new ConfErrorCode(id, clientStr);
        // Dictionary.Add throws on an id that is already present, including when Parse runs again
        // without Clear.
        dic.Add(id, data);
        array.Add(data);
    }
    public static bool resLoaded = false;
    public static List<ConfErrorCode> array = new List<ConfErrorCode>();
    public static Dictionary<int, ConfErrorCode> dic = new Dictionary<int, ConfErrorCode>();
    private static List<string> data_name_list = new List<string>();
    private static List<string> data_type_list = new List<string>();
}
}
