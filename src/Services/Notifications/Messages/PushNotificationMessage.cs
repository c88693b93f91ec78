/*
 * Root of every push message type: title, body, topic, resource id and the msg_type that selects
 * the subtype. Reading the base type goes through PushNotificationMessageConverter, which returns
 * UnknownPushNotificationMessage when no type matches.
 */
using System.Text.Json.Serialization;
using LanvaNix.Library.JsonConverters;
using LanvaNix.Services.Notifications.Converters;

namespace LanvaNix.Services.Notifications.Messages
{
    [JsonConverter(typeof(PushNotificationMessageConverter))]
    public abstract class PushNotificationMessage
    {
        [JsonPropertyName("msg_type")]
        public string MessageType { get; set; }

        [JsonPropertyName("title")]
        public string Title { get; set; }

        [JsonPropertyName("body")]
        public string Body { get; set; }

        [JsonPropertyName("topic")]
        public string Topic { get; set; }

        [JsonPropertyName("resource_id"), JsonConverter(typeof(StringOrIntConverter))]
        public string ResourceId { get; set; }
    }

    public class UnknownPushNotificationMessage : PushNotificationMessage
    {
    }
}
