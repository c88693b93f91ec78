/*
 * Reads JSON values bound to object-typed members as plain .NET values (bool, long or double,
 * DateTime for date strings, string) instead of JsonElement; other values stay JsonElement.
 * Writes an object as its runtime type.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace LanvaNix.Services.Setup
{
	public class ObjectToInferredTypesConverter : JsonConverter<object>
	{
		public override object Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
		{
			switch (reader.TokenType)
			{
				case JsonTokenType.True:
					return true;
				case JsonTokenType.False:
					return false;
				case JsonTokenType.Number when reader.TryGetInt64(out long number):
					return number;
				case JsonTokenType.Number:
					return reader.GetDouble();
				case JsonTokenType.String when reader.TryGetDateTime(out DateTime date):
					return date;
				case JsonTokenType.String:
					return reader.GetString();
				default:
					using (var document = JsonDocument.ParseValue(ref reader))
					{
						return document.RootElement.Clone();
					}
			}
		}

		public override void Write(Utf8JsonWriter writer, object value, JsonSerializerOptions options)
		{
			JsonSerializer.Serialize(writer, value, value.GetType(), options);
		}
	}
}
