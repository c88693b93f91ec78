using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace LanvaNix.Library.JsonConverters;

/// <summary>
/// The built-in <see cref="JsonStringEnumConverter"/> has a limitation:
/// It uses the name of the enum definition for the value in the JSON code,
/// but it cannot be customized to use a different alternative name.
/// This issue is resolved using the <see cref="EnumMemberConverter{T}"/> class.
///
/// The <see cref="EnumMemberConverter{T}"/> class provides functionality for
/// customizing the text format in JSON serialization by applying the
/// <see cref="EnumMemberAttribute"/> attribute.
///
/// For instance, when serializing the enum value <c>LeagueStatus.FiftyFifty</c>,
/// the default text value of <c>fiftyFifty</c> can be overridden by applying
/// the <see cref="EnumMemberAttribute"/> attribute with a custom text value
/// such as <c>Value = 50:50</c>, resulting in the serialized JSON code
/// becoming <c>"50:50"</c>.
/// 
/// To apply this converter to the enum property, for instance <c>LeagueStatus</c>,
/// add the annotation <code>[JsonConverter(typeof(EnumMemberConverter&lt;LeagueStatus&gt;))]</code>
/// 
/// Usage of the converter works both for serialization and deserialization.
/// If the JSON code contains an unexpected value, such as an empty string,
/// an exception must be thrown.
/// </summary>
public class EnumMemberConverter<T> : JsonConverter<T> where T : Enum {
    private readonly Dictionary<string, T> _toEnum;
    private readonly Dictionary<T, string> _fromEnum;

    public EnumMemberConverter() {
        var type = typeof(T);

        if ( !type.IsEnum ) {
            throw new InvalidOperationException();
        }

        _toEnum = new Dictionary<string, T>();
        _fromEnum = new Dictionary<T, string>();

        foreach ( var name in Enum.GetNames(type) ) {
            var field = type.GetField(name);

            var value = (T)Enum.Parse(type, name);

            var attribute = (EnumMemberAttribute[])field.GetCustomAttributes(
                typeof(EnumMemberAttribute), true);


            var textValue = attribute.Length > 0 ? attribute[0].Value : name;


            _toEnum[textValue] = value;

            _fromEnum[value] = textValue;
        }
    }

    public override T Read(
        ref Utf8JsonReader reader,
        Type typeToConvert,
        JsonSerializerOptions options) {
        
        var textValue = reader.GetString();
        
        if ( !_toEnum.ContainsKey(textValue) ) {
            throw new JsonException("Unexpected value.");
        }

        return _toEnum[textValue];
    }

    public override void Write(
        Utf8JsonWriter writer,
        T value,
        JsonSerializerOptions options) {

        if ( !_fromEnum.ContainsKey(value) ) {
            throw new JsonException("Unexpected value.");
        }

        writer.WriteStringValue(_fromEnum[value]);
    }
}
