using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class WriteKeyValue
{
    public static void Write<T>(T data, string path)
    {
        string values = GetValues(data);
        FileTable.SaveFile(path, values);
    }

    static string GetValues<T>(T DATA)
    {
        Type t = typeof(T);
        Dictionary<string, string> key_value = new Dictionary<string, string>();
        string CONTENT = string.Empty;
        BindingFlags flags = BindingFlags.GetField | BindingFlags.SetField | BindingFlags.Public | BindingFlags.Instance;
        FieldInfo[] temp = t.GetFields(flags);
        foreach (FieldInfo fie in temp)
        {
            if (key_value.ContainsKey(fie.Name))
            {
                continue;
            }
            if (fie.FieldType.IsPrimitive || fie.FieldType.Equals(typeof(string)))
                CONTENT += fie.Name + "=" + fie.GetValue(DATA) + "\n";
        }
        return CONTENT;
    }
}
