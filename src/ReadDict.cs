/*
 * Turns tab-separated table text into objects by reflection, with rows split on '\n' and cells on
 * '\t'. Read chooses a path by the requested type: a Dictionary<,> keyed by each row's first cell,
 * a List<> with one element per row, or, for other classes and primitives, the first row alone.
 * ReadLine builds each row's object by walking public instance fields in GetFields order and
 * handing one cell per field to a Parse helper. Nested class fields are filled by ParseClass from
 * the following cells of the same row.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Reflection;

/// <summary>
/// 读取包含字典的表
/// </summary>
public class ReadDict
{
    /// <summary>
    /// Parses a cell like "a,1;b;;c,3" into a=1, b=0, c=3. Empty segments are skipped, a key
    /// without a comma maps to 0, and a repeated key makes Add throw.
    /// </summary>
    static Dictionary<string, int> ParseDict(string data)
    {
        Dictionary<string, int> myDict = new Dictionary<string, int>();
        string[] column = data.Split(';');
        for (int i = 0; i < column.Length; i++)
        {
            string c = column[i];
            if (c.Equals(string.Empty)) continue;
            string[] key_value = column[i].Split(',');
            myDict.Add(key_value[0], (key_value.Length > 1) ? int.Parse(key_value[1]) : 0);
        }
        return myDict;
    }


    /// <summary>
    /// Drops startline leading lines first, e.g. 1 for a header row. A string target counts as a
    /// class and yields the first row's last cell. Structs and enums are neither class nor
    /// primitive, so they give default.
    /// </summary>
    public static T Read<T>(string data,int startline = 0)
    {
        string[] fileData = data.Split('\n');
        fileData = RemoveContent(fileData, startline);
        Type t = typeof(T);
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<object, object>).GetGenericTypeDefinition())
        {
            return ReadToDic<T>(fileData);
        }
        else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<object>).GetGenericTypeDefinition())
        {
            return ReadToList<T>(fileData);
        }
        else if (t.IsClass)
        {
            return ReadToClass<T>(fileData[0]);
        }
        else if(t.IsPrimitive)
        {
            return (T)ParsePrimitive(typeof(T), fileData[0]);
        }
        return default(T);
    }

    public static T[] ReadArray<T>(string data,int startline=0)
    {
        string[] fileData = data.Split('\n');
        fileData = RemoveContent(fileData,startline);
        return ReadToArray<T>(fileData);
    }



    /// <summary>
    /// Only rows that are exactly empty are skipped, such as the one left by a trailing newline:
    /// "1\n2\n" splits into "1", "2", "" and gives two elements.
    /// </summary>
    static T ReadToList<T>(string[] data)
    {
        System.Collections.IList list = Activator.CreateInstance(typeof(T)) as System.Collections.IList;
        Type[] arg = typeof(T).GetGenericArguments();
        for (int i = 0; i < data.Length; i++)
        {
            if (data[i].Equals(string.Empty)) continue;
            string[] lieData = data[i].Split('\t');
            list.Add(ReadLine(arg[0], lieData));
        }
        return (T)list;
    }

    /// <summary>
    /// ReadLine also starts at cell 0, so the key cell fills the value's first field too. With Item
    /// fields id and name, row "3\tSword" gives 3 → Item{id=3, name="Sword"}. A primitive value
    /// comes from the last cell, so "5\t10" gives 5 → 10.
    /// </summary>
    static T ReadToDic<T>(string[] data)
    {
        System.Collections.IDictionary dic = Activator.CreateInstance(typeof(T)) as System.Collections.IDictionary;
        Type[] arg = typeof(T).GetGenericArguments();

        for (int i = 0; i < data.Length; i++)
        {
            if (data[i].Equals(string.Empty)) continue;
            string[] lieData = data[i].Split('\t');
            object key = ParseObject(arg[0], lieData[0]);
            // On a repeated key the first row wins, and the later one is logged and skipped.
            if (dic.Contains(key))
            {
                Debug.LogError("run here");
                continue;
            }
            dic.Add(key, ReadLine(arg[1], lieData));
        }
        return (T)dic;
    }

    static T ReadToClass<T>(string data)
    {
        string[] lieData = data.Split('\t');
        return (T)ReadLine(typeof(T), lieData);
    }

    static T[] ReadToArray<T>(string[] data)
    {
        return ReadToList<List<T>>(data).ToArray();
    }

    /// <summary>
    /// arrayIndex is the next unread cell. Each branch takes one cell, while ParseClass takes as
    /// many as its fields need. A field matched by no branch, such as a non-generic struct other
    /// than Vector2 or Vector3, takes no cell and keeps its default.
    /// </summary>
    public static object ReadLine(Type t, string[] data, BindingFlags flags = BindingFlags.GetField | BindingFlags.SetField | BindingFlags.Public | BindingFlags.Instance)
    {
        if (data == null) return null;
        //字符串和基本类型是一格的值: 列表的一行只有这格, 字典的一行是键和值
        if (t.Equals(typeof(string)) || t.IsPrimitive) return ParseObject(t, data[data.Length - 1]);
        object contain = Activator.CreateInstance(t);
        FieldInfo[] fields = t.GetFields(flags);
        int arrayIndex = 0;
        // A failure on any field ends the loop. The inner catch raises a new exception naming the
        // type, this catch logs it, and the object comes back with only the earlier fields set.
        try
		{
			foreach (FieldInfo fie in fields)
			{
				// 到达最大行数了可能字段比较多
				try
				{
					// With three fields and two cells, the third field keeps its default.
					if (arrayIndex >= data.Length) break;

					if (fie.FieldType.Equals(typeof(string)))
					{
						if (data == null) fie.SetValue(contain, string.Empty);
						else fie.SetValue(contain, data[arrayIndex++]);
					}
					else if (fie.FieldType.IsPrimitive)
					{
						fie.SetValue(contain, ParsePrimitive(fie.FieldType, data[arrayIndex++]));
					}
					else if (fie.FieldType.Equals(typeof(Vector3)))
					{
						fie.SetValue(contain, ParseVector3(fie.FieldType, data[arrayIndex++]));
					}
					else if (fie.FieldType.Equals(typeof(Vector2)))
					{
						fie.SetValue(contain, ParseVector2(fie.FieldType, data[arrayIndex++]));
					}
					else if (fie.FieldType.IsArray)
					{
						fie.SetValue(contain, ParseArray(fie.FieldType, data[arrayIndex++]));
					}
					else if (fie.FieldType.IsEnum)
					{
						fie.SetValue(contain, ParseEnum(fie.FieldType, data[arrayIndex++]));
					}
					else if (fie.FieldType.IsGenericType)
					{
						// The cell uses ParseDict's key,value;key,value form.
						fie.SetValue(contain, ParseDict(data[arrayIndex++]));
					}
					else if (fie.FieldType.IsClass)
					{
						// The nested object reads on from the current cell and moves arrayIndex
						// past the cells it used, so its fields sit inline between the outer ones.
						fie.SetValue(contain, ParseClass(fie.FieldType, data, ref arrayIndex));
					}
				}
				catch
				{
					throw new NullReferenceException("需要:" + t.Name + "类型");
				}
			}
        }
        catch
        {
            Debug.LogError("run here");
        }
        return contain;
    }

    /// <summary>
    /// Null or blank text gives 0 or false, and Trim also removes a trailing '\r'. A bool is true
    /// only for "1", so "true" reads as false. Primitive types not listed give null.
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
    /// Brackets are optional: "[1.5,2]" becomes " 1.5,2 ", and float.Parse accepts the padded
    /// parts, giving (1.5, 2). Blank gives Vector2.zero.
    /// </summary>
    static object ParseVector2(Type t, string data)
    {
        if (data == null) return Vector2.zero;
        string trimData = data.Trim();
        if (trimData.Equals(string.Empty)) return Vector2.zero;
        string[] splic = trimData.Replace('[', ' ').Replace(']', ' ').Split(',');
        return new Vector2(float.Parse(splic[0]), float.Parse(splic[1]));
    }

    /// <summary>
    /// Same format with three parts: "[1,2,3]" gives (1, 2, 3).
    /// </summary>
    static object ParseVector3(Type t, string data)
    {
        if (data == null) return Vector3.zero;
        string trimData = data.Trim();
        if (trimData.Equals(string.Empty)) return Vector3.zero;
        string[] splic = trimData.Replace('[', ' ').Replace(']', ' ').Split(',');
        return new Vector3(float.Parse(splic[0]), float.Parse(splic[1]), float.Parse(splic[2]));
    }

    /// <summary>
    /// Splits on commas and parses each part as the element type. "1, 2,3" for int[] gives {1, 2,
    /// 3} because numbers are trimmed, but string elements keep their spaces. Blank gives an empty
    /// array.
    /// </summary>
    static object ParseArray(Type t, string data)
    {
        if (data == null) return Array.CreateInstance(t.GetElementType(), 0);
        string trimData = data.Trim();
        if (trimData.Equals(string.Empty)) return Array.CreateInstance(t.GetElementType(), 0);
        string[] splic = trimData.Split(',');
        Type at = t.GetElementType();
        Array array = Array.CreateInstance(at, splic.Length);
        for (int i = 0; i < splic.Length; i++)
        {
            array.SetValue(ParseObject(at, splic[i]), i);
        }
        return array;
    }
    /// <summary>
    /// Reads the enum's number, not its name: "2" gives the int 2, and blank gives the enum's
    /// default.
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
    /// Handles string, primitive, Vector3, array and enum types. Any other type gives null.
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
        return null;
    }

    /// <summary>
    /// Shares the caller's index through ref and includes non-public fields. Example: outer fields
    /// a:int, p:Pos, b:string, with Pos fields x and y, and row "1\t2\t3\tq" give a=1, p.x=2,
    /// p.y=3, b="q". Exceptions here reach ReadLine's handler.
    /// </summary>
    static object ParseClass(Type t, string[] data, ref int lieNum, BindingFlags flags = BindingFlags.GetField | BindingFlags.SetField | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
    {
        if (data == null || data.Length == 0) return null;
        object c = Activator.CreateInstance(t);
        FieldInfo[] fields = t.GetFields(flags);
        foreach (FieldInfo f in fields)
        {
            if (lieNum >= data.Length) break;
            if (f.FieldType.Equals(typeof(string)))
            {
                f.SetValue(c, data[lieNum++]);
            }
            else if (f.FieldType.IsPrimitive)
            {
                f.SetValue(c, ParsePrimitive(f.FieldType, data[lieNum++]));
            }
            else if (f.FieldType.Equals(typeof(Vector3)))
            {
                f.SetValue(c, ParseVector3(f.FieldType, data[lieNum++]));
            }
            else if (f.FieldType.Equals(typeof(Vector2)))
            {
                f.SetValue(c, ParseVector2(f.FieldType, data[lieNum++]));
            }
            else if (f.FieldType.IsArray)
            {
                f.SetValue(c, ParseArray(f.FieldType, data[lieNum++]));
            }
            else if (f.FieldType.IsEnum)
            {
                f.SetValue(c, ParseEnum(f.FieldType, data[lieNum++]));
            }
            else if (f.FieldType.IsGenericType)
            {
                f.SetValue(c, ParseDict(data[lieNum++]));
            }
            else if (f.FieldType.IsClass)
            {
                f.SetValue(c, ParseClass(f.FieldType, data, ref lieNum));
            }
        }
        return c;
    }

    /// <summary>
    /// Removes index 0 start_index times. Zero or a negative count keeps every line, and a count
    /// above the line count throws.
    /// </summary>
    static string[] RemoveContent(string[] content, int start_index)
    {
        List<string> list = new List<string>();
        list.AddRange(content);
        for (int i = 0; i < start_index; i++)
            list.RemoveAt(0);
        return list.ToArray();
    }
}
