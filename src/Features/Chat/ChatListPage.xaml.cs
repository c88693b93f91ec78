/*
 * Chat list page that acts as its view model's view manager, so the view model can ask it to open
 * a channel's settings bottom sheet. NavigateToSettings starts the async work on a background
 * task. The page then sets the channel and the Close handler on the main thread and opens the
 * sheet. Closing the sheet shows the tab bar again.
 */
using LanvaNix._Common;

namespace LanvaNix.Features.Chat;

public partial class ChatListPage : MauiContentPage<ChatListViewModel>, IChatListViewManager
{
    public ChatListPage(ChatListViewModel viewModel)
        : base(viewModel)
    {
        InitializeComponent();
        ViewModel.ViewManager = this;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        Shell.SetNavBarIsVisible(this, false);
        Shell.SetTabBarIsVisible(this, true);
    }

    protected virtual void ChatSettingsViewClose(object sender, EventArgs e)
    {
        MainThread.InvokeOnMainThreadAsync(async () =>
        {
            await chatSettingsWrapper.CloseBottomSheetAsync();
            Shell.SetTabBarIsVisible(this, true);
        });
    }

    public virtual void NavigateToSettings(ChannelViewItem channel)
    {
        Task.Run(() => NavigateToSettingsAsync(channel));
    }

    public virtual async Task NavigateToSettingsAsync(ChannelViewItem channel)
    {
        // A null channel does nothing, and no sheet opens.
        if (channel != null)
        {
            await MainThread.InvokeOnMainThreadAsync(() =>
            {
                chatSettingsView.Channel = channel;
                // Removing the handler before adding it leaves exactly one subscription. Without
                // this, each reopening would add another, and one close would run the handler
                // several times.
                chatSettingsView.Close -= ChatSettingsViewClose;
                chatSettingsView.Close += ChatSettingsViewClose;
            });
            await MainThread.InvokeOnMainThreadAsync(() => chatSettingsWrapper.OpenBottomSheetAsync(this));
        }
    }
}
