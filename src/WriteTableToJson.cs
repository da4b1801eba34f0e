/*
 * Serializes an object's fields by reflection into a JSON object that maps each field name to a
 * string value. Each field is turned into text by type, much as in the tab writer but with | as
 * the separator and no tabs. The dictionary is then passed to Json.Serialize. Class-typed fields
 * are serialized recursively, so a nested object appears as a JSON string inside the outer object.
 */
using UnityEngine;
using System;
using System.Reflection;
using System.Collections.Generic;

public class WriteTableToJson
{
    public WriteTableToJson()
    {

    }

    public static string ParseClass<T>(T data, BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
    {
        if (data == null)
        {
            return string.Empty;
        }
        Dictionary<string, string> dic = new Dictionary<string, string>();
        FieldInfo[] self_fields = data.GetType().GetFields(flags);
        foreach (FieldInfo info in self_fields)
        {

            if (info.FieldType.Equals(typeof(string)))
            {
                // Strings are stored as they are, null included; every other value is turned into
                // a string first.
                dic.Add(info.Name, (string)info.GetValue(data));
            }
            else if (info.FieldType.IsPrimitive)
            {
                dic.Add(info.Name, ParsePrimitive(info.GetValue(data)));
            }
            else if (info.FieldType.Equals(typeof(Vector3)))
            {
                dic.Add(info.Name, ParseVector3((Vector3)info.GetValue(data)));
            }
            else if (info.FieldType.IsArray)
            {
                dic.Add(info.Name, ParseArray((Array)info.GetValue(data)));
            }
            else if (info.FieldType.IsEnum)
            {
                dic.Add(info.Name, ParseEnum(info.GetValue(data)));
            }
            else if (info.FieldType.IsClass)
            {
                // The nested result is already JSON text and is stored as a string value, so it
                // ends up escaped inside the outer object.
                dic.Add(info.Name, ParseClass<object>(info.GetValue(data)));
            }
        }
        return Json.Serialize(dic);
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
            object element = array.GetValue(i);
            // Class elements other than strings are serialized to JSON and other elements use
            // their default string form. Example: an int array of 1, 2, 3 gives 1|2|3.
            if (element != null && element.GetType().IsClass && !(element is string))
            {
                result += ParseClass<object>(element) + "";
            }
            else
            {
                result += element + "";
            }
            if (i < array.Length - 1)
            {
                result += "|";
            }
        }
        return result;
    }
    private static string ParseVector3(Vector3 data)
    {
        // Example: (1, 2, 3) gives 1|2|3, the same shape as an array.
        return data.x + "|" + data.y + "|" + data.z;
    }
    private static string ParseEnum(object data)
    {
        return ((int)data).ToString();
    }
    private static string ParsePrimitive(object data)
    {
        if (data.GetType().Equals(typeof(Boolean)))
        {
            // Booleans are written as 1 or 0 rather than true or false.
            return ((bool)data) ? "1" : "0";
        }
        return data.ToString();
    }
}
