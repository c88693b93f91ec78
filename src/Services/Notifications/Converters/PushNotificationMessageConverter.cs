/*
 * Picks the concrete message class from a payload's msg_type and deserializes the whole object as
 * that class. Type names are lowercased before matching, so case is ignored. Anything unmatched
 * becomes UnknownPushNotificationMessage, so payloads with new types still deserialize with their
 * common fields. The converter is attached to PushNotificationMessage through that class's
 * JsonConverter attribute.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using LanvaNix.Services.Notifications.Messages;

namespace LanvaNix.Services.Notifications.Converters
{
    public class PushNotificationMessageConverter : JsonConverter<PushNotificationMessage>
    {
        public override PushNotificationMessage Read(ref Utf8JsonReader reader, Type typeToConvert,
            JsonSerializerOptions options)
        {
            // ParseValue consumes the whole object and leaves the reader past it, as a converter's
            // Read must. The document is disposed when the method ends, after GetRawText has
            // copied out the text each branch needs.
            using var jsonDocument = JsonDocument.ParseValue(ref reader);
            var root = jsonDocument.RootElement;

            // A payload without msg_type throws KeyNotFoundException, and a null msg_type throws
            // on ToLower. Example: "EVENT_CREATE" becomes "event_create" and yields an
            // EventPushNotificationMessage.
            var msgType = root.GetProperty("msg_type").GetString().ToLower();
            switch (msgType)
            {
                // this will need to be updated to any rules set up in sfmc
                // json patch to include "topic" property for specific push messages
                case "sfmc":
                    // Reading the raw text as a concrete subclass does not come back into this
                    // converter: it is attached only to the base type, and subclasses use default
                    // object handling.
                    return JsonSerializer.Deserialize<SFMCPushNotificationMessage>(root.GetRawText(), options);

                // Event
                case "event_attendee_remind": // event reminder
                    return JsonSerializer.Deserialize<EventReminderPushNotificationMessage>(root.GetRawText(), options);

                case "event_series_create":
                case "event_series_update":
                    return JsonSerializer.Deserialize<EventSeriesPushNotificationMessage>(root.GetRawText(), options);

                case "event_create":
                case "event_update":
                    return JsonSerializer.Deserialize<EventPushNotificationMessage>(root.GetRawText(), options);

                case "games_create":
                case "games_update":
                    return JsonSerializer.Deserialize<GamesPushNotificationMessage>(root.GetRawText(), options);

                // Media
                case "photos_create": // photo/video create
                    return JsonSerializer.Deserialize<PhotoPushNotificationMessage>(root.GetRawText(), options);
                case "videos_create":
                    return JsonSerializer.Deserialize<VideoPushNotificationMessage>(root.GetRawText(), options);

                // News
                case "news_create":
                    return JsonSerializer.Deserialize<NewsPushNotificationMessage>(root.GetRawText(), options);


                // Chat
            case "users":
                return JsonSerializer.Deserialize<UserPushNotificationMessage>(root.GetRawText(), options);
            case "channel_added":
                    return JsonSerializer.Deserialize<ChannelAddedPushNotificationMessage>(root.GetRawText(), options);
                case "messages_create":
                    return JsonSerializer.Deserialize<MessageCreatedPushNotificationMessage>(root.GetRawText(), options);

                // Favorites
                case "user_favorite_team_create":
                case "user_favorite_team_delete":
                    return JsonSerializer.Deserialize<FavoritesPushNotificationMessage>(root.GetRawText(), options);

                // Any other value, for example "poll_create", still yields a message with the
                // common fields filled.
                default:
                    return JsonSerializer.Deserialize<UnknownPushNotificationMessage>(root.GetRawText(), options);
            }
        }

        public override void Write(Utf8JsonWriter writer, PushNotificationMessage value, JsonSerializerOptions options)
        {
            JsonSerializer.Serialize(writer, value, value.GetType(), options);
        }
    }
}
