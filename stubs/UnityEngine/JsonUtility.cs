// Stand-in for UnityEngine.JsonUtility: JSON to and from the serialized fields of a class (public or [SerializeField],
// nested [Serializable] classes, lists and arrays), as Unity's serializer sees them. Fields that the JSON lacks keep
// their defaults; numbers and strings are read into each other's fields where the text allows it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
                // This stub creates an instance of any type, including types derived from
                // UnityEngine.Object, and fills it. Unity's FromJson refuses those types with an
                // exception and fills them only through FromJsonOverwrite.
                object o = Activator.CreateInstance(type, true);
                Fill(o, doc.RootElement);
                return o;
            }
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using (JsonDocument doc = JsonDocument.Parse(json)) Fill(objectToOverwrite, doc.RootElement);
        }

        static void Fill(object o, JsonElement e)
        {
            foreach (FieldInfo f in Serialization.Fields(o.GetType()))
            {
                JsonElement v;
                if (e.TryGetProperty(f.Name, out v)) f.SetValue(o, Read(v, f.FieldType, f.GetValue(o)));
            }
        }
        static object Read(JsonElement v, Type t, object current)
        {
            if (typeof(Object).IsAssignableFrom(t)) return current;
            if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (t == typeof(bool)) return v.ValueKind == JsonValueKind.True || (v.ValueKind == JsonValueKind.String && v.GetString() == "true");
            if (t.IsPrimitive || t.IsEnum)
            {
                string text = v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
                double d;
                if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return Activator.CreateInstance(t);
                return t.IsEnum ? Enum.ToObject(t, (long)d) : Convert.ChangeType(d, t, CultureInfo.InvariantCulture);
            }
            if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                if (v.ValueKind != JsonValueKind.Array) return current;
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                IList list = t.IsArray ? Array.CreateInstance(et, v.GetArrayLength()) : (IList)Activator.CreateInstance(t);
                int i = 0;
                foreach (JsonElement e in v.EnumerateArray())
                {
                    object item = Read(e, et, null);
                    if (t.IsArray) list[i++] = item; else list.Add(item);
                }
                return list;
            }
            if (v.ValueKind != JsonValueKind.Object) return current;
            object o = current ?? Activator.CreateInstance(t, true);
            Fill(o, v);
            return o;
        }

        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return string.Empty;
            using (MemoryStream ms = new MemoryStream())
            {
                using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = prettyPrint, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                    Write(w, obj, obj.GetType());
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }
        static void Write(Utf8JsonWriter w, object v, Type t)
        {
            if (t == typeof(string)) w.WriteStringValue((string)v ?? string.Empty);
            else if (t == typeof(bool)) w.WriteBooleanValue((bool)v);
            else if (t.IsEnum) w.WriteNumberValue(Convert.ToInt64(v));
            else if (t == typeof(float) || t == typeof(double)) w.WriteNumberValue(Convert.ToDouble(v));
            else if (t.IsPrimitive) w.WriteNumberValue(Convert.ToInt64(v));
            else if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                w.WriteStartArray();
                if (v != null) foreach (object item in (IList)v) Write(w, item, et);
                w.WriteEndArray();
            }
            else
            {
                w.WriteStartObject();
                if (v == null) v = Activator.CreateInstance(t, true);
                foreach (FieldInfo f in Serialization.Fields(t))
                {
                    // This stub leaves fields holding a UnityEngine.Object out of the JSON
                    // entirely. Unity writes such a reference as an object carrying its instance
                    // id.
                    if (typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                    w.WritePropertyName(f.Name);
                    Write(w, f.GetValue(v), f.FieldType);
                }
                w.WriteEndObject();
            }
        }
    }
}
