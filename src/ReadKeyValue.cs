/*
 * Reads lines of the form key=value into the public instance fields of a new T whose names match
 * the keys. Read splits the text on '\n', DecodingLine collects trimmed pairs into a dictionary,
 * and CreatType then sets each string or primitive field that has an entry. Fields without an
 * entry keep their defaults, and the format matches what WriteKeyValue writes.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class ReadKeyValue
{
    public static T Read<T>(string data)
    {
        string[] lineData = data.Split('\n');
        Dictionary<string, string> key_value = new Dictionary<string, string>();
        for (int i = 0; i < lineData.Length; i++)
        {
            DecodingLine(key_value, lineData[i]);
        }
        return (T)CreatType(typeof(T), key_value);
    }

    /// <summary>
    /// Splits at the first '=' only, so "name = a=b" gives key "name" and value "a=b". Lines
    /// without '=' are ignored, and a repeated key keeps its first value.
    /// </summary>
    static void DecodingLine(Dictionary<string, string> key_value, string line)
    {
        string[] s = line.Split(new char[] { '=' }, 2);
        if (s.Length < 2) return;
        string key = s[0].Trim();
        string value = s[1].Trim();
        if (key_value.ContainsKey(key)) return;
        key_value.Add(key, value);
    }


    /// <summary>
    /// Fields of other types, such as an enum or Vector3, are skipped and stay at their defaults.
    /// </summary>
    static object CreatType(Type t, Dictionary<string, string> key_value)
    {
        BindingFlags flags = BindingFlags.GetField | BindingFlags.SetField | BindingFlags.Public | BindingFlags.Instance;
        FieldInfo[] fields = t.GetFields(flags);
        object d = Activator.CreateInstance(t);
        foreach (FieldInfo f in fields)
        {
            if (!key_value.ContainsKey(f.Name)) continue;
            if (f.FieldType.Equals(typeof(string)))
            {
                f.SetValue(d, key_value[f.Name]);
            }
            else if (f.FieldType.IsPrimitive)
            {
                f.SetValue(d, ParsePrimitive(f, key_value));
            }
        }
        return d;
    }
    /// <summary>
    /// A bool must be exactly "True" or "False", as bool.ToString writes them; other text reads as
    /// false. Numbers are parsed from the already trimmed value.
    /// </summary>
    static object ParsePrimitive(FieldInfo info, Dictionary<string, string> key_value)
    {
        if (info.FieldType.Equals(typeof(int))) return int.Parse(key_value[info.Name]);
        else if (info.FieldType.Equals(typeof(float))) return float.Parse(key_value[info.Name]);
        else if (info.FieldType.Equals(typeof(bool)))
        {
            if (key_value[info.Name].Equals("False")) return false;
            else if (key_value[info.Name].Equals("True")) return true;
            return false;
        }
        else if (info.FieldType.Equals(typeof(short))) return short.Parse(key_value[info.Name]);
        else if (info.FieldType.Equals(typeof(byte))) return byte.Parse(key_value[info.Name]);
        else if (info.FieldType.Equals(typeof(ushort))) return ushort.Parse(key_value[info.Name]);
        else if (info.FieldType.Equals(typeof(uint))) return uint.Parse(key_value[info.Name]);
        else if (info.FieldType.Equals(typeof(long))) return long.Parse(key_value[info.Name]);
        else if (info.FieldType.Equals(typeof(char))) return char.Parse(key_value[info.Name]);
        else if (info.FieldType.Equals(typeof(double))) return double.Parse(key_value[info.Name]);
        else if (info.FieldType.Equals(typeof(ulong))) return ulong.Parse(key_value[info.Name]);
        return null;
    }


}
