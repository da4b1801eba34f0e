/*
 * Turns an object's fields into one tab-separated text row by reflection. ParseClass visits the
 * fields that GetFields returns and appends each value followed by a tab, recursing into
 * class-typed fields so nested objects are flattened into the same row. Booleans become 1 or 0,
 * enums their integer value, Vector3 becomes [x,y,z] and arrays a comma list.
 */
using UnityEngine;
using System;
using System.Reflection;

public class WriteTable
{
    public WriteTable()
    {

    }

    /// <summary>
    /// The default flags include private fields but leave out inherited ones because of
    /// DeclaredOnly.
    /// </summary>
    public static string ParseClass<T>(T data, BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
    {
        if (data == null)
        {
            // A null object yields no text, so a null nested field adds no columns.
            return string.Empty;
        }
        string result = string.Empty;
        FieldInfo[] self_fields = data.GetType().GetFields(flags);

        foreach (FieldInfo info in self_fields)
        {
            // Strings and arrays are tested before IsClass because both are classes; fields
            // matching no branch, such as structs other than Vector3, are left out.
            if (info.FieldType.Equals(typeof(string)))
            {
                result += (string)info.GetValue(data) + "\t";
            }
            else if (info.FieldType.IsPrimitive)
            {
                result += ParsePrimitive(info.GetValue(data));
            }
            else if (info.FieldType.Equals(typeof(Vector3)))
            {
                result += ParseVector3((Vector3)info.GetValue(data));
            }
            else if (info.FieldType.IsArray)
            {
                result += ParseArray((Array)info.GetValue(data));
            }
            else if (info.FieldType.IsEnum)
            {
                result += ParseEnum(info.GetValue(data));
            }
            else if (info.FieldType.IsClass)
            {
                result += ParseClass(info.GetValue(data));
            }
        }
        return result;
    }
    private static string ParseObject(object data)
    {
        if (data.GetType().Equals(typeof(string)))
        {
            if (data == null)
            {
                return string.Empty;
            }
            return (string)data;
        }
        else if (data.GetType().IsPrimitive)
        {
            return ParsePrimitive(data);
        }
        else if (data.GetType().Equals(typeof(Vector3)))
        {
            return ParseVector3((Vector3)data);
        }
        else if (data.GetType().IsArray)
        {
            return ParseArray((Array)data);
        }
        else if (data.GetType().IsEnum)
        {
            return ParseEnum(data);
        }
        return string.Empty;
    }
    private static string ParseArray(Array array)
    {
        string result = string.Empty;
        for (int i = 0; array != null && i < array.Length; i++)
        {
            // Elements use their default string form and are joined by commas; a null array still
            // gives the closing tab, one empty column.
            result += array.GetValue(i) + (i < array.Length - 1 ? "," : "");
        }
        return result + "\t";
    }
    private static string ParseVector3(Vector3 data)
    {
        return "[" + data.x + "," + data.y + "," + data.z + "]\t";
    }
    private static string ParseEnum(object data)
    {
        return ((int)data).ToString() + "\t";
    }
    private static string ParsePrimitive(object data)
    {
        if (data.GetType().Equals(typeof(Boolean)))
        {
            // Example: true gives 1 followed by a tab.
            return ((bool)data) ? "1\t" : "0\t";
        }
        return data.ToString() + "\t";
    }
}
