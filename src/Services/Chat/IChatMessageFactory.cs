/*
 * Converts chat messages both ways between T and ChatMessage.
 */
namespace LanvaNix.Services.Chat
{
    public interface IChatMessageFactory<T>
    {
        T FromChatMessage(ChatMessage message);

        ChatMessage CreateChatMessage(T message);
    }
}
