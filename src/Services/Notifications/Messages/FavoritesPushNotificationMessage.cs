/*
 * Team message for favourite team create and delete; no added fields.
 */
namespace LanvaNix.Services.Notifications.Messages
{
    public class FavoritesPushNotificationMessage : TeamPushNotificationMessage
    {
    }
}
