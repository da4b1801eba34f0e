/*
 * Turns JSON text into plain .NET values by walking a parsed JsonDocument recursively. Objects
 * become Dictionary<string, object> and arrays become List<object>. Strings, numbers and booleans
 * become string, long or double, and bool, and anything else, such as JSON null, becomes null.
 * Serialize goes the other way through JsonSerializer.
 */
using System.Collections.Generic;
using System.Text.Json;

/// <summary>
/// JSON 与 Dictionary/List/基础类型之间的转换(交给 System.Text.Json)
/// </summary>
public static class Json
{
    public static object Deserialize(string json)
    {
        // The document is disposed when the using block ends, so ToObject copies every value into
        // new collections and primitives before returning.
        using (JsonDocument doc = JsonDocument.Parse(json))
        {
            return ToObject(doc.RootElement);
        }
    }

    static object ToObject(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                Dictionary<string, object> dic = new Dictionary<string, object>();
                foreach (JsonProperty p in e.EnumerateObject())
                    dic[p.Name] = ToObject(p.Value);
                return dic;
            case JsonValueKind.Array:
                List<object> list = new List<object>();
                foreach (JsonElement item in e.EnumerateArray())
                    list.Add(ToObject(item));
                return list;
            case JsonValueKind.String:
                return e.GetString();
            case JsonValueKind.Number:
                long l;
                // Whole numbers that fit in 64 bits come back as long, e.g. 42 gives 42L, while
                // 2.5 fails TryGetInt64 and comes back as a double.
                if (e.TryGetInt64(out l))
                    return l;
                return e.GetDouble();
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            default:
                return null;
        }
    }

    public static string Serialize(object obj)
    {
        return JsonSerializer.Serialize(obj);
    }
}
