/*
 * Reads a bool by the JSON token kind; for strings it tries bool text first, then an
 * invariant-culture number. Writing always emits a real JSON boolean.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace LanvaNix.Library.JsonConverters;

/// <summary>
/// Reads a flag sent as a JSON boolean, as a string ("true"/"false"/"1"/"0") or as a number (non-zero is true).
/// </summary>
public class StringOrBoolConverter : JsonConverter<bool>
{
	public override bool Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
	{
		switch (reader.TokenType)
		{
			case JsonTokenType.True:
				return true;
			case JsonTokenType.False:
			// A JSON null reads as false instead of failing.
			case JsonTokenType.Null:
				return false;
			case JsonTokenType.Number:
				return reader.GetDouble() != 0;
			case JsonTokenType.String:
				var text = reader.GetString()?.Trim();
				// bool.TryParse ignores case, so "True" works. Otherwise, "2.5" or "-1" give true,
				// while "0" and unparsable text such as "yes" give false.
				if (bool.TryParse(text, out var flag))
				{
					return flag;
				}
				return double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var number) && number != 0;
			default:
				throw new JsonException($"Unexpected token {reader.TokenType} for a boolean value.");
		}
	}

	public override void Write(Utf8JsonWriter writer, bool value, JsonSerializerOptions options)
	{
		writer.WriteBooleanValue(value);
	}
}
