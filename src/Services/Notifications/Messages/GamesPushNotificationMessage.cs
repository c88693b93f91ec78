/*
 * Message for msg_type "games_create" or "games_update"; no own fields.
 */
namespace LanvaNix.Services.Notifications.Messages
{
    public class GamesPushNotificationMessage : EventRelatedPushNotificationMessage
    {
    }
}
