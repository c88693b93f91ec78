/*
 * Event series create or update message; EventSeriesId returns the same ResourceId as EventId.
 */
using System.Text.Json.Serialization;

namespace LanvaNix.Services.Notifications.Messages
{
    public class EventSeriesPushNotificationMessage : EventRelatedPushNotificationMessage
    {
        [JsonIgnore]
        public string EventSeriesId => ResourceId;
    }
}
