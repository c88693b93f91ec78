/*
 * Runs the chat screen. It registers itself as the view model's ViewManager so the view model can
 * open sheets, scroll and focus the editor through these methods. Message options and channel
 * settings open in bottom sheets; their Close handlers are removed before being added again, so
 * reopening a sheet never stacks subscriptions. The scroll handler uses the visible item indexes
 * to decide when to load older messages and whether new messages should auto-scroll. The editor
 * commands resize a spacer view to make room for the keyboard.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using LanvaNix._Common;
using LanvaNix._Common.Cells;
using LanvaNix._Common.Cells.Models;
using LanvaNix.Features.Chat.Controls;
using LanvaNix.Features.Chat.Models;
using LanvaNix.Platforms.Helper;
using LanvaNix.Services;

namespace LanvaNix.Features.Chat;

public partial class ChatPage : MauiContentPage<ChatPageViewModel>, IChatViewManager
{
    
    public ChatPage(ChatPageViewModel viewModel) : 
        base(viewModel)
    {
        InitializeComponent();
        ViewModel.ViewManager = this;
    }
    
    protected override void OnAppearing()
    {
        base.OnAppearing();

        // Hide tabbar when this page appear
        Shell.SetTabBarIsVisible(this, false);

        // Reset spacerView's height to avoid weird error when navigating back from next page
        spacerView.HeightRequest = KeyboardHelper.GetKeyboardHeight();
    }

    #region WRAPPERS
    
    protected virtual void ChatSettingsViewClose(object sender, EventArgs e)
    {
        // Close ChatSettingsView when user taps the area outside the ChatSettingsView
        CloseChatSettingsView();
    }

    protected virtual void ChatEditWrapperOnClosedBottomSheet(object sender, EventArgs e)
    {
        // Deselect chat message
        ViewModel.SelectedMessage = null;
    }
    
    protected virtual void ChatEditViewClose(object sender, EventArgs e)
    {
        // Close ChatEditView when user taps the area outside the ChatEditView
        CloseChatEditView();
    }

    public virtual void CloseChatSettingsView()
    {
        MainThread.InvokeOnMainThreadAsync(chatSettingsWrapper.CloseBottomSheetAsync);
    }
    
    public virtual void CloseChatEditView()
    {
        MainThread.InvokeOnMainThreadAsync(chatEditWrapper.CloseBottomSheetAsync);
    }

    protected virtual async Task NavigateToChatEditAsync(MessageViewItem message)
    {
        // The admin check is awaited before switching to the main thread, and its result sets both
        // the edit view's admin flag and the sheet height.
        var isAdmin = await ViewModel.IsTeamAdminAsync();

        await MainThread.InvokeOnMainThreadAsync(async () =>
        {
            ViewModel.SelectedMessage = message;
            // Removing before adding keeps exactly one subscription however many times the sheet
            // is opened.
            chatEditView.Close -= ChatEditViewClose;
            chatEditView.Close += ChatEditViewClose;
            chatEditView.IsReactionSelected = ViewModel.DidCurrentUserReactTo(message);
            chatEditView.IsAdmin = isAdmin;
            
            chatEditWrapper.OnClosedBottomSheet -= ChatEditWrapperOnClosedBottomSheet;
            chatEditWrapper.OnClosedBottomSheet += ChatEditWrapperOnClosedBottomSheet;
            // Admins get a taller sheet: 250 instead of 200.
            chatEditWrapper.SheetHeight = isAdmin ? 250 : 200;
            await chatEditWrapper.OpenBottomSheetAsync();
        });
    }

    public virtual void NavigateToSettings(ChannelViewItem channel)
    {
        // Opens settings for ViewModel.Channel on a background task, and the call returns without
        // waiting for the sheet to open.
        Task.Run(() => NavigateToSettingsAsync(ViewModel.Channel));
    }

    public virtual async Task NavigateToSettingsAsync(ChannelViewItem channel)
    {
        // With a null channel, nothing opens.
        if (channel != null)
        {
            // These assignments run on the calling thread; only the sheet opening is moved to the
            // main thread.
            chatSettingsView.Channel = channel;
            chatSettingsView.Close -= ChatSettingsViewClose;
            chatSettingsView.Close += ChatSettingsViewClose;
            await MainThread.InvokeOnMainThreadAsync(chatSettingsWrapper.OpenBottomSheetAsync);
        }
    }

    #endregion
    
    #region COLLECTION VIEW & EDITOR

    public bool LoadingFirstPage { get; set; }
    
    void CollectionViewScrolled(object sender, ItemsViewScrolledEventArgs e)
    {
        // Older messages load only when the first item is in view and the list starts with a
        // LoadMoreViewItem placeholder.
        var shouldLoadMore = e?.FirstVisibleItemIndex == 0 &&
                             ViewModel?.Chats?.FirstOrDefault() is LoadMoreViewItem;
        if (shouldLoadMore && ViewModel.CanLoadMoreItems)
        {
            // The flag is cleared before loading so further scroll events cannot start a second
            // load. The first-page branch below sets it back.
            ViewModel.CanLoadMoreItems = false;
            ViewModel.LoadChatMessages();
        }
        
        var minCountIndex = 4;
        // With 20 chats, indexMin is 16. A last visible index of 16 or less means the user has
        // scrolled up from the bottom. Math.Max keeps the value at 0 when there are fewer than 4
        // items.
        var indexMin = Math.Max(0, ViewModel.Chats.Count - minCountIndex);
        if (e?.LastVisibleItemIndex <= indexMin)
        {
            // While the user reads older messages, incoming items keep the current position and
            // the scroll indicator shows.
            collectionView.ItemsUpdatingScrollMode = ItemsUpdatingScrollMode.KeepItemsInView;
            ViewModel.IsAutoScrollActive = false;

            ViewModel.ShowScrollIndicator = true;
        }
        else
        {
            collectionView.ItemsUpdatingScrollMode = ItemsUpdatingScrollMode.KeepLastItemInView;
            ViewModel.IsAutoScrollActive = true;

            // After the first page loads, paging is enabled only once the bottom has been reached,
            // and only once.
            if (LoadingFirstPage)
            {
                ViewModel.CanLoadMoreItems = true;
                LoadingFirstPage = false;
            }

            ViewModel.ShowScrollIndicator = false;
            // Reaching the bottom counts as having read everything, so the unread count is
            // cleared.
            ViewModel.UnreadCountMessages = 0;
        }
    }

    public virtual void ScrollToBottom(bool animate = true)
    {
        // When Chats is null or empty, no scroll happens.
        var lastChatItem = ViewModel.Chats?.LastOrDefault();

        if (lastChatItem != null)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                collectionView.ScrollTo(lastChatItem, ScrollToPosition.MakeVisible, animate: animate);
            });
        }
    }
    
    public virtual void ShowMessageOptions(MessageViewItem message)
    {
        Task.Run(() => NavigateToChatEditAsync(message));
    }
    
    [RelayCommand]
    protected virtual void MessageEditorFocused(int height)
    {
        // The height comes from the command parameter and pushes the content above the keyboard.
        spacerView.HeightRequest = height;
        spacerView.IsVisible = true;
    }
    
    [RelayCommand]
    protected virtual void MessageEditorUnfocused()
    {
        // Collapsing the spacer when focus leaves removes the keyboard gap.
        spacerView.HeightRequest = 0;
        spacerView.IsVisible = false;
    }
    
    public virtual void FocusChatEditor()
    {
        editor.Focus();
    }

    #endregion
}
