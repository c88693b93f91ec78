/*
 * Lets the chat list hand navigation to a channel's settings to its view.
 */
namespace LanvaNix.Features.Chat;

public interface IChatListViewManager
{
    void NavigateToSettings(ChannelViewItem channel);
}
