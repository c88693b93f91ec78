/*
 * Converts a channel of type T into the app's ChatChannel model.
 */
namespace LanvaNix.Services.Chat
{
    public interface IChatChannelFactory<T>
    {
        ChatChannel CreateChatChannel(T channel);
    }
}
