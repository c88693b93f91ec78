/*
 * Team message for msg_type "news_create"; NewsId simply returns ResourceId.
 */
using System.Text.Json.Serialization;

namespace LanvaNix.Services.Notifications.Messages
{
    public class NewsPushNotificationMessage : TeamPushNotificationMessage
    {
        [JsonIgnore]
        public string NewsId => ResourceId;
    }
}
