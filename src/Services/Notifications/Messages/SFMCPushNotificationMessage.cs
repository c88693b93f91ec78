/*
 * Message for msg_type "sfmc", with the "_sync" flag read as IsSync.
 */
using System.Text.Json.Serialization;

namespace LanvaNix.Services.Notifications.Messages
{
    public class SFMCPushNotificationMessage : PushNotificationMessage
    {
        [JsonPropertyName("_sync")]
        public bool IsSync { get; set; }
    }
}
