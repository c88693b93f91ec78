/*
 * Treats a chat message as empty when it is null, or when its content is null or whitespace and it
 * has no attachments.
 */
using LanvaNix.Services.Chat;
namespace LanvaNix.Extensions;

public static class ChatChannelExtensions
{
    public static bool IsEmptyMessage(this ChatMessage message)
    {
        if (message == null)
        {
            return true;
        }

        bool hasAttachments = message.Attachments != null && message.Attachments.Count > 0;

        if (string.IsNullOrWhiteSpace(message.Content) && !hasAttachments)
        {
            return true;
        }

        return false;
    }
}
