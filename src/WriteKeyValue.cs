/*
 * Writes the string and primitive public instance fields of an object as name=value lines and
 * hands the text and path to FileTable.SaveFile; ReadKeyValue reads this format back.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class WriteKeyValue
{
    public static void Write<T>(T data, string path)
    {
        FileTable.SaveFile(path, GetValues(data));
    }

    /// <summary>
    /// Fields come from typeof(T), not the runtime type. hp=10 and alive=true give
    /// "hp=10\nalive=True\n".
    /// </summary>
    static string GetValues<T>(T data)
    {
        Type t = typeof(T);
        Dictionary<string, string> key_value = new Dictionary<string, string>();
        string content = string.Empty;
        BindingFlags flags = BindingFlags.GetField | BindingFlags.SetField | BindingFlags.Public | BindingFlags.Instance;
        FieldInfo[] fields = t.GetFields(flags);
        foreach (FieldInfo fie in fields)
        {
            if (key_value.ContainsKey(fie.Name))
            {
                continue;
            }
            if (fie.FieldType.IsPrimitive || fie.FieldType.Equals(typeof(string)))
                content += fie.Name + "=" + fie.GetValue(data) + "\n";
        }
        return content;
    }
}
