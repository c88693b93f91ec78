/*
 * Message for msg_type "event_create" or "event_update"; no added fields.
 */
namespace LanvaNix.Services.Notifications.Messages
{
    public class EventPushNotificationMessage : EventRelatedPushNotificationMessage
    {
    }
}
