/*
 * Chat message for msg_type "users"; it adds no fields.
 */
namespace LanvaNix.Services.Notifications.Messages
{
    public class UserPushNotificationMessage : ChatPushNotificationMessage
    {
    }
}
