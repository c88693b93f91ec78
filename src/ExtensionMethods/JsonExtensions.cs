/*
 * Converts objects to and from JSON-shaped data with System.Text.Json. AsObject round-trips any
 * object through a JSON string into T. GetJsonValue and ToJsonArray turn values into primitives,
 * lists and dictionaries, and for classes they use ToJsonDictionary, which serializes the object
 * and reads it back through GetDictionary.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace LanvaNix.ExtensionMethods;

public static class JsonExtensions
{
    public static T AsObject<T>(this object obj) where T : class
    {
        // Properties are matched by their serialized names, using the default serializer options,
        // which are case-sensitive.
        var json = JsonSerializer.Serialize(obj);
        var result = JsonSerializer.Deserialize<T>(json);
        return result;
    }

    public static object GetJsonValue<T>(T value)
    {
        var type = value == null ? typeof(T) : value.GetType();
        // Primitives, strings and decimals pass through unchanged, and a null value returns null
        // here.
        if (type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || value == null)
        {
            return value;
        }
        else if (value is System.Collections.IList items)
        {
            // Lists recurse item by item through ToJsonArray, which drops null results.
            return ToJsonArray(items.Cast<object>());
        }
        else if (type.IsClass)
        {
            return ToJsonDictionary((object)value);
        }

        // Non-primitive structs such as DateTime are not classes, so they reach this line and
        // yield null.
        return null;
    }
    
    public static Dictionary<object, object> ToJsonDictionary<T>(this T value) where T : class
    {
        var json = JsonSerializer.Serialize(value);
        using var document = JsonDocument.Parse(json);
        
        if (document is null)
        {
            return null;
        }

        // GetDictionary throws ArgumentException unless the serialized value is a JSON object, and
        // that includes a null value, which serializes as JSON null.
        var dictionary = document.RootElement.GetDictionary();
        return dictionary;
    }

    public static List<object> ToJsonArray<T>(IEnumerable<T> enumerable)
    {
        var list = new List<object>();
        foreach (var obj in enumerable)
        {
            var value = GetJsonValue(obj);
            if (value != null)
            {
                list.Add(value);
            }
        }

        return list;
    }
}
