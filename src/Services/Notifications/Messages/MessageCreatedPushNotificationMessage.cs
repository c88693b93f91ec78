/*
 * Chat message for msg_type "messages_create", carrying the message id, the channel name and the
 * chat message as a JSON string.
 */
using System.Text.Json.Serialization;

namespace LanvaNix.Services.Notifications.Messages
{
    public class MessageCreatedPushNotificationMessage : ChatPushNotificationMessage
    {
        [JsonPropertyName("message_id")]
        public string MessageId { get; set; }

        [JsonPropertyName("channel_name")]
        public string ChannelName { get; set; }

        [JsonPropertyName("message_json")]
        public string ChatMessage { get; set; }
    }
}
