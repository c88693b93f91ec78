/*
 * Message for msg_type "event_attendee_remind"; no fields of its own.
 */
namespace LanvaNix.Services.Notifications.Messages
{
    public class EventReminderPushNotificationMessage : EventRelatedPushNotificationMessage
    {
    }
}
