/*
 * Media message for msg_type "videos_create"; no fields of its own.
 */
namespace LanvaNix.Services.Notifications.Messages
{
    public class VideoPushNotificationMessage : MediaPushNotificationMessage
    {
    }
}
