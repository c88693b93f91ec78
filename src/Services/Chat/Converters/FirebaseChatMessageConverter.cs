/*
 * Converts chat messages to and from JSON by picking the concrete message type from a content
 * type. Read parses the object, checks its contentType property and deserializes the raw text
 * again as the matching subtype. Write switches on the ContentType value and serializes the
 * message as that subtype.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using LanvaNix.ExtensionMethods;

namespace LanvaNix.Services.Chat.Converters;

public class FirebaseChatMessageConverter : JsonConverter<FirebaseChatMessage>
{
    public override FirebaseChatMessage? Read(
        ref Utf8JsonReader reader,
        Type typeToConvert,
        JsonSerializerOptions options)
    {
        // Any failure while parsing or deserializing is reported as non-fatal and yields null
        // instead of propagating.
        try
        {
            // Parse the JSON into a JsonDocument
            using var document = JsonDocument.ParseValue(ref reader);
            var root = document.RootElement;

            // Check for the contentType property
            if (root.TryGetProperty("contentType", out var contentTypeProperty) &&
                contentTypeProperty.ValueKind == JsonValueKind.String)
            {
                // Normalize the contentType value to lowercase
                var contentType = contentTypeProperty.GetString()?.ToLower() ?? string.Empty;

                // Lowercasing makes the match case-insensitive, so "Photo" or "PHOTO" both select
                // the photo type; every other value falls back to a text message.
                return contentType switch
                {
                    "photo" => JsonSerializer.Deserialize<FirebasePhotoMessage>(root.GetRawText(), options),
                    "gif" => JsonSerializer.Deserialize<FirebaseGifMessage>(root.GetRawText(), options),
                    _ => JsonSerializer.Deserialize<FirebaseTextMessage>(root.GetRawText(), options)
                };
            }
        }
        catch (Exception e)
        {
            e.ReportNonFatalException();
        }
        
        // Reached when contentType is missing or is not a JSON string, and after a caught
        // exception.
        return null;
    }

    public override void Write(
        Utf8JsonWriter writer,
        FirebaseChatMessage value,
        JsonSerializerOptions options)
    {
        // Each cast requires the runtime object to be the subtype matching its ContentType,
        // otherwise an InvalidCastException is thrown.
        switch (value.ContentType)
        {
            case ContentType.Text:
                JsonSerializer.Serialize(writer, (FirebaseTextMessage)value, options);
                break;
            case ContentType.Photo:
                JsonSerializer.Serialize(writer, (FirebasePhotoMessage)value, options);
                break;
            case ContentType.Gif:
                JsonSerializer.Serialize(writer, (FirebaseGifMessage)value, options);
                break;
            default:
                throw new InvalidOperationException($"Unknown content type: {value.ContentType}");
        }
    }
}
