/*
 * Base for event-type messages. EventId returns ResourceId and stays out of JSON, and the start
 * time comes from "start_date_time".
 */
using System;
using System.Text.Json.Serialization;

namespace LanvaNix.Services.Notifications.Messages
{
    public abstract class EventRelatedPushNotificationMessage : TeamPushNotificationMessage
    {
        [JsonIgnore]
        public string EventId => ResourceId;

        [JsonPropertyName("start_date_time")]
        public DateTime StartDateTime { get; set; }
    }
}
