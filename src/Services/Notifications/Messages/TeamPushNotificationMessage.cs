/*
 * Adds the team id from "team_id" to messages tied to a team.
 */
using System.Text.Json.Serialization;

namespace LanvaNix.Services.Notifications.Messages
{
    public abstract class TeamPushNotificationMessage : PushNotificationMessage
    {
        [JsonPropertyName("team_id")]
        public string TeamId { get; set; }
    }
}
