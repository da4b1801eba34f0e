/*
 * Builds an object from JSON object text by matching its keys to the target's public instance
 * field names. ReadLine passes the text to Json.Deserialize and casts the result to a string-keyed
 * dictionary; fields whose name is absent keep their defaults. Non-string fields take their JSON
 * value as a string and parse it with the helpers, which separate vector parts and array elements
 * with '|'. A class-typed field holds another JSON object as a string and is read by a recursive
 * ReadLine call.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class ReadTableFromJson
{

    /// <summary>
    /// Example: for fields name:string, pos:Vector3, ids:int[], the text
    /// {"name":"a","pos":"1|2|3","ids":"4|5"} gives name="a", pos=(1,2,3), ids={4,5}. A null text
    /// returns null before any object is created.
    /// </summary>
    public static object ReadLine(Type t, string data, BindingFlags flags = BindingFlags.GetField | BindingFlags.SetField | BindingFlags.Public | BindingFlags.Instance)
    {
        if (data == null) return null;
        object contain = Activator.CreateInstance(t);
        FieldInfo[] fields = t.GetFields(flags);

        Dictionary<string, object> Json_Dic = Json.Deserialize(data) as Dictionary<string, object>;
        foreach (FieldInfo fie in fields)
        {
            if (!Json_Dic.ContainsKey(fie.Name))
            {
                continue;
            }
            if (fie.FieldType.Equals(typeof(string)))
            {
                fie.SetValue(contain, Json_Dic[fie.Name]);
            }
            else if (fie.FieldType.IsPrimitive)
            {
                fie.SetValue(contain, ParsePrimitive(fie.FieldType, (string)Json_Dic[fie.Name]));
            }
            else if (fie.FieldType.Equals(typeof(Vector3)))
            {
                fie.SetValue(contain, ParseVector3(fie.FieldType, (string)Json_Dic[fie.Name]));
            }
            else if (fie.FieldType.IsArray)
            {
                fie.SetValue(contain, ParseArray(fie.FieldType, (string)Json_Dic[fie.Name]));
            }
            else if (fie.FieldType.IsEnum)
            {
                fie.SetValue(contain, ParseEnum(fie.FieldType, (string)Json_Dic[fie.Name]));
            }
            else if (fie.FieldType.IsClass)
            {
                fie.SetValue(contain, ReadLine(fie.FieldType, (string)Json_Dic[fie.Name]));
            }
        }
        return contain;
    }

    /// <summary>
    /// Same rules as the table readers: blank text gives the default, the text is trimmed, and a
    /// bool is true only for "1", so "true" reads as false.
    /// </summary>
    static object ParsePrimitive(Type t, string data)
    {
        if (data == null) return Activator.CreateInstance(t);
        string trimData = data.Trim();
        if (trimData.Equals(string.Empty)) return Activator.CreateInstance(t);
        if (t.Equals(typeof(int))) return int.Parse(trimData);
        else if (t.Equals(typeof(float))) return float.Parse(trimData);
        else if (t.Equals(typeof(bool)))
        {
            if (trimData.Equals("0")) return false;
            else if (trimData.Equals("1")) return true;
            return false;
        }
        else if (t.Equals(typeof(short))) return short.Parse(trimData);
        else if (t.Equals(typeof(byte))) return byte.Parse(trimData);
        else if (t.Equals(typeof(ushort))) return ushort.Parse(trimData);
        else if (t.Equals(typeof(uint))) return uint.Parse(trimData);
        else if (t.Equals(typeof(long))) return long.Parse(trimData);
        else if (t.Equals(typeof(char))) return char.Parse(trimData);
        else if (t.Equals(typeof(double))) return double.Parse(trimData);
        else if (t.Equals(typeof(ulong))) return ulong.Parse(trimData);
        return null;
    }

    /// <summary>
    /// Parts are separated by '|' without brackets: "1|2|3" gives (1, 2, 3), and blank gives
    /// Vector3.zero.
    /// </summary>
    static object ParseVector3(Type t, string data)
    {
        if (data == null) return Vector3.zero;
        string trimData = data.Trim();
        if (trimData.Equals(string.Empty)) return Vector3.zero;
        string[] splic = trimData.Split('|');
        return new Vector3(float.Parse(splic[0]), float.Parse(splic[1]), float.Parse(splic[2]));
    }


    /// <summary>
    /// Each '|'-separated part is parsed as the element type, so "4|5" for int[] gives {4, 5}.
    /// </summary>
    static object ParseArray(Type t, string data)
    {
        if (data == null) return Array.CreateInstance(t.GetElementType(), 0);
        string trimData = data.Trim();
        if (trimData.Equals(string.Empty)) return Array.CreateInstance(t.GetElementType(), 0);
        string[] splic = trimData.Split('|');
        Type at = t.GetElementType();
        Array array = Array.CreateInstance(at, splic.Length);
        for (int i = 0; i < splic.Length; i++)
        {
            array.SetValue(ParseObject(at, splic[i]), i);
        }
        return array;
    }

    /// <summary>
    /// Reads the numeric value, not the name; blank gives the enum's default.
    /// </summary>
    static object ParseEnum(Type t, string data)
    {

        string trimData = data.Trim();
        if (trimData.Equals(string.Empty))
        {
            return Activator.CreateInstance(t);
        }
        return int.Parse(trimData);
    }

    /// <summary>
    /// Unlike the table readers, class elements are read too, with each part handed back to
    /// ReadLine as JSON text.
    /// </summary>
    static object ParseObject(Type t, string data)
    {
        if (t.Equals(typeof(string)))
        {
            if (data == null) return string.Empty;
            return data;
        }

        if (t.IsPrimitive) return ParsePrimitive(t, data);
        else if (t.Equals(typeof(Vector3))) return ParseVector3(t, data);
        else if (t.IsArray) return ParseArray(t, data);
        else if (t.IsEnum) return ParseEnum(t, data);
        else if (t.IsClass) return ReadLine(t, data);

        return null;
    }
}
