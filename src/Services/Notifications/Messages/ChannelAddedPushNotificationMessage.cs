/*
 * Chat message for msg_type "channel_added"; it adds no fields.
 */
namespace LanvaNix.Services.Notifications.Messages
{
    public class ChannelAddedPushNotificationMessage : ChatPushNotificationMessage
    {
    }
}
