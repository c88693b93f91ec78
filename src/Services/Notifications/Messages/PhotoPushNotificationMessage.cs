/*
 * Media message for msg_type "photos_create"; no fields of its own.
 */
namespace LanvaNix.Services.Notifications.Messages
{
    public class PhotoPushNotificationMessage : MediaPushNotificationMessage
    {
    }
}
