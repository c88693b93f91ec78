/*
 * Converts a System.Text.Json element tree into plain .NET values. Objects become
 * Dictionary<object, object> keyed by property name, arrays become List<object>, and strings,
 * numbers and booleans become their CLR values. GetValue dispatches on ValueKind and recurses
 * through HandleObject, GetDictionary and HandleArray, so nested JSON gives nested dictionaries
 * and lists. JSON nulls map to null and are dropped from both dictionaries and lists, so a
 * property whose value is null is absent from the result.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace LanvaNix.ExtensionMethods;

public static class JsonElementExtensions
{
    public static object GetValue(this JsonElement element)
    {
        switch (element.ValueKind)
        {
            case JsonValueKind.Object:
                return HandleObject(element);
            case JsonValueKind.Array:
                return HandleArray(element);
            case JsonValueKind.String:
                return element.GetString();
            case JsonValueKind.Number:
                return GetNumber(element);
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            case JsonValueKind.Null:
                return null;
        }

        // Undefined, the only kind not listed above, also yields null.
        return null;
    }

    public static Dictionary<object, object> GetDictionary(this JsonElement jsonElement)
    {
        // Only an object root is accepted; any other kind gets an ArgumentException.
        if (jsonElement.ValueKind != JsonValueKind.Object)
            throw new ArgumentException("JsonElement must be an Object type", nameof(jsonElement));

        var dict = new Dictionary<object, object>();

        foreach (var property in jsonElement.EnumerateObject())
        {
            var value = property.Value.GetValue();
            if (value != null)
            {
                // The indexer overwrites existing keys, so if a JSON object repeats a property
                // name, the last value wins.
                dict[property.Name] = value;
            }
        }

        return dict;
    }

    private static object GetNumber(JsonElement element)
    {
        if (element.ValueKind != JsonValueKind.Number)
            throw new ArgumentException("JsonElement must be a Number type", nameof(element));

        // Tries the narrowest integral type first: 42 becomes int, 5000000000 becomes long, values
        // above long.MaxValue become ulong, and 1.5 falls through to double.
        if (element.TryGetInt32(out int intValue))
        {
            return intValue;
        }
        if (element.TryGetInt64(out long longValue))
        {
            return longValue;
        }
        if (element.TryGetUInt32(out uint uintValue))
        {
            return uintValue;
        }
        if (element.TryGetUInt64(out ulong ulongValue))
        {
            return ulongValue;
        }
        if (element.TryGetDouble(out double doubleValue))
        {
            return doubleValue;
        }
        if (element.TryGetSingle(out float floatValue))
        {
            return floatValue;
        }

        return null;
    }

    static List<object> HandleArray(JsonElement arrayElement)
    {
        if (arrayElement.ValueKind != JsonValueKind.Array)
            throw new ArgumentException("JsonElement must be an Array type", nameof(arrayElement));

        var list = new List<object>();

        foreach (JsonElement element in arrayElement.EnumerateArray())
        {
            var value = element.GetValue();
            // Null entries are skipped, so later items shift down: [1, null, 2] becomes a two-item
            // list.
            if (value != null)
            {
                list.Add(value);
            }
        }

        return list;
    }

    static Dictionary<object, object> HandleObject (JsonElement objectElement)
    {
        if (objectElement.ValueKind != JsonValueKind.Object)
            throw new ArgumentException("JsonElement must be an Object type", nameof(objectElement));

        return objectElement.GetDictionary();
    }
}
