using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace LanvaNix.Library.JsonConverters;

/// <summary>
/// Reads a value sent either as a JSON string or as a JSON number into a string; writes it back as a string.
/// </summary>
public class StringOrIntConverter : JsonConverter<string>
{
	public override string Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
	{
		return reader.TokenType switch
		{
			JsonTokenType.String => reader.GetString(),
			JsonTokenType.Number => reader.TryGetInt64(out var number) ? number.ToString() : reader.GetDouble().ToString(System.Globalization.CultureInfo.InvariantCulture),
			JsonTokenType.Null => null,
			_ => throw new JsonException($"Unexpected token {reader.TokenType} for a string or number value.")
		};
	}

	public override void Write(Utf8JsonWriter writer, string value, JsonSerializerOptions options)
	{
		writer.WriteStringValue(value);
	}
}
