/*
 * Contract through which chat logic drives its view: closing the settings and edit views, opening
 * channel settings, scrolling to the newest message, showing message options and focusing the
 * editor. LoadingFirstPage flags that the first page of messages is loading.
 */
using LanvaNix.Features.Chat.Models;

namespace LanvaNix.Features.Chat;

public interface IChatViewManager
{
    bool LoadingFirstPage { get; set; }

    void CloseChatSettingsView();

    void CloseChatEditView();

    void NavigateToSettings(ChannelViewItem channel);

    void ScrollToBottom(bool animate = true);

    void ShowMessageOptions(MessageViewItem message);

    void FocusChatEditor();
}
