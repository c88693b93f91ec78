/*
 * View model for one chat channel page. It gets its channel from navigation, loads the signed-in
 * user and team, then pages messages backwards from the chat service into Chats, which keeps the
 * oldest item first. While the page is visible it subscribes to live received, updated and removed
 * events and applies them to the same collection. oldestMessageId is the cursor shared by paging
 * and the received-message handler. Channel must be set before loading, because ChannelId reads
 * Channel.Value, and every change to Chats is marshalled to the main thread.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;
using LanvaNix.Common;
using LanvaNix.ExtensionMethods;
using LanvaNix.Extensions;
using LanvaNix.Features.Chat.Models;
using LanvaNix.Library.Maui;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.Auth.Models;
using LanvaNix.Services.Authentication;
using LanvaNix.Services.Chat;
using LanvaNix.Services.Model;
using LanvaNix._Common;
using LanvaNix._Common.Cells.Models;
using LanvaNix._Common.Utils;
using System.Collections.ObjectModel;

namespace LanvaNix.Features.Chat;

[QueryProperty("Channel", "ChannelViewItem")]
public partial class ChatPageViewModel : BaseViewModel
{
    /// <summary>
    /// A page that returns exactly this many items is treated as possibly having older ones, so a
    /// LoadMoreViewItem marker is placed above it.
    /// </summary>
    private const int PageSize = 20;

    #region Observable Properties

    [ObservableProperty]
    ChannelViewItem channel;

    [ObservableProperty]
    Persona userPersona;

    /// <summary>
    /// Ordered oldest to newest, with at most one LoadMoreViewItem at index 0 after a full page;
    /// all mutations are posted to the main thread.
    /// </summary>
    [ObservableProperty]
    ObservableCollection<ViewItem> chats = new ObservableCollection<ViewItem>();

    [ObservableProperty]
    string unsentMessage;

    /// <summary>
    /// Preview of the picked photo; an empty Image stands for "no photo", and it is replaced rather
    /// than cleared.
    /// </summary>
    [ObservableProperty]
    Microsoft.Maui.Controls.Image unsentImage = new Microsoft.Maui.Controls.Image();

    [ObservableProperty]
    MessageViewItem selectedMessage;

    [ObservableProperty]
    bool showScrollIndicator;

    /// <summary>
    /// Counts messages that arrived while auto-scroll was off; reset by
    /// ClearUnreadMessageIndicator.
    /// </summary>
    [ObservableProperty]
    int unreadCountMessages;

    #endregion Observable Properties

    protected TSTeam team;
    protected OAuthUser user;
    /// <summary>
    /// Holds the ContinuationToken of the last fetched page and is passed back to fetch the next
    /// older page; null means the next load counts as the initial load.
    /// </summary>
    protected string oldestMessageId;
    /// <summary>
    /// Photo picked in SelectPhoto, kept until SendMessage, CancelSelectedImage or ClearMessage
    /// resets it.
    /// </summary>
    protected FileResult selectedFile;

    public ChatPageViewModel(
        TeamService teamService,
        AuthenticationService authService,
        RosterService rosterService,
        IChatService chatService,
        TeamChannelUnreadService unreadService)
    {
        TeamService = teamService ?? throw new ArgumentNullException(nameof(teamService));
        AuthService = authService ?? throw new ArgumentNullException(nameof(authService));
        RosterService = rosterService ?? throw new ArgumentNullException(nameof(rosterService));
        ChatService = chatService ?? throw new ArgumentNullException(nameof(chatService));
        UnreadService = unreadService ?? throw new ArgumentNullException(nameof(unreadService));
    }

    public override void Dispose()
    {
        base.Dispose();

        ChatService.StopListeningForMessagesInChannel(ChannelId);
    }

    public override void OnPageAppearing()
    {
        base.OnPageAppearing();

        // Paired with UnregisterChatEvents on disappearing so handlers are not attached twice when
        // the page reappears.
        RegisterChatEvents();
    }

    public override void OnPageDissapearing()
    {
        base.OnPageDissapearing();

        UnregisterChatEvents();
        ChatService.StopListeningForMessagesInChannel(ChannelId);
    }

    /// <summary>
    /// The user is loaded first because CreateMessageViewItem uses CurrentUserId to mark own
    /// messages. Live listening starts only after the first page is in, so received events land
    /// after the initial list.
    /// </summary>
    protected override async Task LoadPageAsync(PageLoadArgs loadArgs)
    {
        user = await AuthService.GetAuthenticatedUserAsync();
        team = await TeamService.GetTeamByIdAsync(ChannelId);

        await LoadChatMessagesAsync();

        ChatService.ListenForMessagesInChannel(ChannelId);
    }

    #region Actions

    #region MessageListing

    public virtual void LoadChatMessages()
    {
        // Runs the load on the thread pool without awaiting it; its collection changes are still
        // marshalled to the main thread.
        _ = Task.Run(LoadChatMessagesAsync);
    }

    /// <summary>
    /// Clearing the cursor makes the next load behave as an initial load, including the delayed
    /// scroll to the bottom.
    /// </summary>
    public virtual void ReloadChatMessages()
    {
        Chats?.Clear();
        oldestMessageId = null;
        ExecuteTaskWithLoading(LoadChatMessagesAsync);
    }

    protected virtual async Task LoadChatMessagesAsync()
    {
        // Stays false for the whole fetch; only loads after the first one turn it back on.
        CanLoadMoreItems = false;
        var results = await ChatService.GetChatMessagesByIdAsync(ChannelId, PageSize, oldestMessageId);

        if (results is not null)
        {
            // Captured because oldestMessageId is overwritten further down, possibly before the
            // posted lambda runs.
            var previousOldestId = oldestMessageId;
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // Removes the item whose MessageId equals the previous cursor value, and the old
                // load-more marker, before the new page is prepended.
                var oldestMessage = Chats.FirstOrDefault(x => x is MessageViewItem messageViewItem && messageViewItem.Value?.MessageId == previousOldestId);

                if (oldestMessage is not null)
                    Chats.Remove(oldestMessage);

                var loadMore = Chats.FirstOrDefault(x => x is LoadMoreViewItem);
                if (loadMore is not null)
                    Chats.Remove(loadMore);
            });

            // Hidden messages are dropped here, and a null Items list yields an empty page.
            var previousChats = results.Items?.Where(x => !IsHiddenMessage(x)).Select(CreateMessageViewItem).ToList().Cast<ViewItem>().ToList() ?? new();

            // Uses the unfiltered count: 20 items returned with 3 hidden gives 17 view items plus
            // a marker.
            if (results.Items?.Count == PageSize)
            {
                previousChats.Insert(0, new LoadMoreViewItem());
            }

            MainThread.BeginInvokeOnMainThread(() =>
            {
                // Inserting at index 0 from last to first keeps page order: [a, b, c] goes in as
                // c, then b, then a, leaving a, b, c at the front.
                for (int i = previousChats.Count - 1; i >= 0; i--)
                {
                    Chats.Insert(0, previousChats[i]);
                }
            });

            var initialLoad = false;

            // A null cursor means this was the first page: LoadingFirstPage is flagged and
            // CanLoadMoreItems is left false.
            if (oldestMessageId is null)
            {
                initialLoad = true;
                if (ViewManager is not null)
                    ViewManager.LoadingFirstPage = true;
            }
            else
            {
                CanLoadMoreItems = true;
            }

            oldestMessageId = results.ContinuationToken;

            if (initialLoad)
            {
                // Two seconds after the first page, off the UI thread, the unread indicator is
                // cleared and the view scrolls to the newest message.
                _ = Task.Run(async () =>
                {
                    await Task.Delay(TimeSpan.FromSeconds(2));
                    ClearUnreadMessageIndicator();
                    ViewManager?.ScrollToBottom(true);
                });
            }
        }
    }

    /// <summary>
    /// The sender's name and initials come from the channel's participant list, so an unknown
    /// sender gets null for both. Only the first attachment's URL becomes the thumbnail.
    /// </summary>
    protected virtual MessageViewItem CreateMessageViewItem(ChatMessage message)
    {
        var reactions = new ReactionsViewItem { Value = message?.Reactions };
        var sentDateTime = message.Timestamp.ToLocalTime();
        var participant = Channel?.Participants?.FirstOrDefault(x => x.Id == message.SenderId);

        string imageUrl = null;
        if (message.Attachments?.Count > 0)
        {
            var attachment = message.Attachments.First();
            imageUrl = attachment.FileUrl;
        }

        var item = new MessageViewItem
        {
            Value = message,
            SenderName = participant?.FullName,
            Reactions = reactions,
            TimeSent = ((DateTime?)sentDateTime).FormatDateTimeForChat(),
            AvatarColor = ColorUtil.GetColorFromResource("PrimaryLight"),
            AvatarPlaceholderLetters = participant?.FullName?.GetInitials(),
            IsMyMessage = IsCurrentUser(message?.SenderId),
            Thumbnail = imageUrl,
            ShowOptionsAction = ShowMessageOption,
            ShowAttachedImageAction = ShowMessageImage,
        };

        return item;
    }

    protected virtual void ShowMessageImage(MessageViewItem item)
    {
        // Opens the media viewer with the thumbnail URL as both source and thumbnail, offering
        // only Save.
        var mediaItem = new MediaViewItem
        {
            MediaId = item?.Value?.MessageId,
            MediaSource = item.Thumbnail,
            MediaThumbnail = item.Thumbnail,
            MediaOptions = new List<MediaOptions> { MediaOptions.Save },
            MediaTitle = string.Format(AppResources.PostedBy, item.SenderName),
            MediaSubtitle = item.TimeSent,
        };

        LanvaNix._Common.Utils.Navigation.NavigateTo(Routes.Instance.ViewMediaPageRoute, ViewMediaQueryProperty.Create(mediaItem));
    }

    protected virtual void ShowMessageOption(MessageViewItem item)
    {
        ViewManager?.ShowMessageOptions(item);
    }

    /// <summary>
    /// Resets the composer: text, pending photo and preview.
    /// </summary>
    protected virtual void ClearMessage()
    {
        selectedFile = null;
        UnsentMessage = string.Empty;
        UnsentImage = new Microsoft.Maui.Controls.Image();
    }

    protected virtual void ClearUnreadMessageIndicator()
    {
        ShowScrollIndicator = false;
        UnreadCountMessages = 0;
    }
    #endregion MessageListing

    #region Attachments
    /// <summary>
    /// Works on the message held by the selected item. If the current user already has any
    /// reaction, it is removed; otherwise a heart by that user is added. The change is made locally
    /// before UpdateMessageAsync sends the whole message.
    /// </summary>
    [RelayCommand]
    protected virtual void ToggleReaction()
    {
        if (SelectedMessage is null) return;

        var message = SelectedMessage.Value;
        var myReaction = message.Reactions?.FirstOrDefault(x => IsCurrentUser(x.UserId));
        message.Reactions ??= new List<Reaction>();

        if (myReaction is null)
        {
            message.Reactions.Add(new Reaction
            {
                Emoji = Emoji.Heart,
                UserId = CurrentUserId,
                MessageId = message.MessageId,
                Timestamp = DateTime.Now
            });
        }
        else
        {
            message.Reactions.Remove(myReaction);
        }

        ExecuteTaskWithLoading(async () => 
        { 
            await ChatService.UpdateMessageAsync(ChannelId, message);
            ViewManager?.CloseChatEditView();
        });
    }

    [RelayCommand]
    protected virtual void EditMessage()
    {
    }

    [RelayCommand]
    protected virtual async Task CopyMessageToClipboardAsync()
    {
        // Copies the selected message's Content and confirms with a toast.
        await Clipboard.SetTextAsync(SelectedMessage.Content);
        await Toast.Make(AppResources.CopiedToClipboard).Show();
    }

    [RelayCommand]
    protected virtual void HideComment()
    {
        // Adds the current user to HiddenForUsers and saves. When the update event comes back,
        // IsHiddenMessage is true, so ChatServiceOnChatMessageUpdated removes the item.
        if (SelectedMessage?.Value is null) return;

        SelectedMessage.Value.HiddenForUsers ??= new List<ChatUser>();
        SelectedMessage.Value.HiddenForUsers.Add(new ChatUser { Id = CurrentUserId });

        ExecuteTaskWithLoading(async () =>
        {
            await ChatService.UpdateMessageAsync(ChannelId, SelectedMessage.Value);
            ViewManager?.CloseChatEditView();
        });
    }

    [RelayCommand]
    protected virtual void DeleteComment()
    {
        // The confirmation runs on the thread pool, and the edit view closes whether or not
        // deletion was confirmed. The item leaves Chats only through the removed event.
        _ = Task.Run(async () =>
        {
            var proceed = await Alerts.DisplayActionAlertAsync(AppResources.DeleteMessage, AppResources.ItCannotBeUndone, AppResources.Delete, AppResources.Cancel);
            
            if (proceed)
            {
                ExecuteTaskWithLoading(async () =>
                {
                    await ChatService.RemoveMessageAsync(ChannelId, SelectedMessage.Value);
                });
            }

            ViewManager?.CloseChatEditView();
        });
    }

    [RelayCommand]
    protected virtual void SendMessage()
    {
        MainThread.BeginInvokeOnMainThread(() =>
        {
            ViewManager?.FocusChatEditor();
        });

        // Text is trimmed, so whitespace only with no photo returns early without sending.
        var trimmedMessage = UnsentMessage?.Trim() ?? string.Empty;

        var newMessage = new ChatMessage
        {
            Timestamp = DateTime.UtcNow,
            Content = trimmedMessage,
            ChannelId = ChannelId,
            SenderId = CurrentUserId
        };

        if (newMessage.IsEmptyMessage() && selectedFile is null)
        {
            return;
        }

        // Gives the progress indicator a longer timeout to cover photo reading, compression and
        // upload.
        ProgressIndicator.Instance.TemporaryTimeoutPeriod = TimeSpan.FromSeconds(60);

        // Run on the main thread only after AddMessageAsync completes, so a failed send leaves the
        // draft in place.
        Action clearMessage = () =>
        {
            ClearMessage();
            ClearUnreadMessageIndicator();
            ViewManager?.FocusChatEditor();
            ViewManager?.ScrollToBottom(true);
        };

        ExecuteTaskWithLoading(async() =>
        {
            if (selectedFile is not null)
            {
                try
                {
                    var stream = await selectedFile.OpenReadAsync();
                    // The compressed stream replaces the original one as the attachment's content.
                    stream = ImageCompressor.CompressImage(stream);
                    newMessage.Attachments ??= new List<ChatAttachment>();
                    newMessage.Attachments.Add(new ChatAttachment
                    {
                        FileExtension = selectedFile.ContentType,
                        Stream = stream
                    });
                }
                catch (Exception ex)
                {
                    // A read or compression failure is reported and nothing is sent; the draft and
                    // photo remain.
                    HandleError(ex);
                    return;
                }
            }

            // Checked again after any attachment is added, and the message is sent only when this
            // check passes.
            if (!newMessage.IsEmptyMessage())
            {
                await ChatService.AddMessageAsync(ChannelId, newMessage);
                MainThread.BeginInvokeOnMainThread(() => clearMessage?.Invoke());
            }
        });
    }

    [RelayCommand]
    protected virtual void CancelSelectedImage()
    {
        UnsentImage = new Microsoft.Maui.Controls.Image();
        selectedFile = null;
    }

    [RelayCommand]
    protected virtual async Task SelectPhoto()
    {
        try
        {
            // On iOS the picker is opened after a short delay.
            if (DeviceInfo.Platform.Equals(DevicePlatform.iOS))
            {
                await Task.Delay(100);
            }

            selectedFile = await MediaSelectionUtil.GetSelectedMediaFileResultAsync();

            if (selectedFile != null)
            {
                // The file is copied into a byte array because the using-scoped stream is disposed
                // here. The preview's stream factory then builds a fresh MemoryStream each time it
                // is called.
                using var stream = await selectedFile.OpenReadAsync();
                using var buffer = new System.IO.MemoryStream();
                await stream.CopyToAsync(buffer);
                var bytes = buffer.ToArray();
                UnsentImage = new Microsoft.Maui.Controls.Image { Source = ImageSource.FromStream(() => new System.IO.MemoryStream(bytes)) };
            }
        }
        catch (Exception ex)
        {
            HandleError(ex);
        }
    }

    #endregion Attachments

    #region Navigation

    [RelayCommand]
    protected virtual void NavigateBack()
    {
        LanvaNix._Common.Utils.Navigation.NavigateBack();
    }

    [RelayCommand]
    protected virtual void NavigateToSettings()
    {
        ViewManager?.NavigateToSettings(Channel);
    }

    [RelayCommand]
    protected virtual void ShowUnreadNewMessage()
    {
        ClearUnreadMessageIndicator();
        ViewManager?.ScrollToBottom(true);
    }

    #endregion Navigation

    #endregion Actions

    #region EventHandling

    /// <summary>
    /// Each += must be matched by UnregisterChatEvents, or a second registration would handle every
    /// event twice.
    /// </summary>
    public virtual void RegisterChatEvents()
    {
        ChatService.OnChatMessageReceived += ChatServiceOnChatMessageReceived;
        ChatService.OnChatMessageUpdated += ChatServiceOnChatMessageUpdated;
        ChatService.OnChatMessageRemoved += ChatServiceOnChatMessageRemoved;
    }

    public virtual void UnregisterChatEvents()
    {
        ChatService.OnChatMessageReceived -= ChatServiceOnChatMessageReceived;
        ChatService.OnChatMessageUpdated -= ChatServiceOnChatMessageUpdated;
        ChatService.OnChatMessageRemoved -= ChatServiceOnChatMessageRemoved;
    }

    protected virtual void ChatServiceOnChatMessageReceived(object sender, ChatMessageEventArgs e)
    {
        // Skips items already in Chats, the item matching the cursor, and messages hidden for the
        // current user. The unread count rises only when auto-scroll is off.
        if (IsValidChatMessage(e.ChannelId, e.Message))
        {
            var messageExists = Chats.Any(x => x is MessageViewItem messageViewItem && messageViewItem.Value?.MessageId == e.Message?.MessageId);
            var isInitialMessage = oldestMessageId == e.Message?.MessageId;
            var hidden = IsHiddenMessage(e.Message);
            
            if (!messageExists && !isInitialMessage && !hidden)
            {
                var newMessage = CreateMessageViewItem(e.Message);

                MainThread.BeginInvokeOnMainThread(() =>
                {
                    Chats.Add(newMessage);
                });

                if (!IsAutoScrollActive)
                {
                    UnreadCountMessages = UnreadCountMessages + 1;
                }
            }

            // For every valid message, even one that was not added, the channel's unread count is
            // cleared and the message is stored as last read. Failures are reported as non-fatal.
            _ = Task.Run(async () =>
            {
                try
                {
                    UnreadService.ClearUnreadCount(ChannelId);
                    UnreadService.RaiseUnreadCountChangedIfNeeded();
                    await ChatService.SetLastReadMessageInChannelAsync(ChannelId, CurrentUserId, e.Message?.MessageId);
                }
                catch (Exception ex)
                {
                    ex.ReportNonFatalException();
                }
            });
        }
    }

    /// <summary>
    /// Finds the shown item by id. A message that is now hidden is removed; otherwise a fresh view
    /// item replaces it.
    /// </summary>
    protected virtual void ChatServiceOnChatMessageUpdated(object sender, ChatMessageUpdateEventArgs e)
    {
        if (IsValidChatMessage(e.ChannelId, e.NewMessage))
        {
            var target = MessageViewItemById(e.NewMessage.MessageId);

            if (target is not null)
            {
                var original = target;

                if (IsHiddenMessage(e.NewMessage))
                {
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        Chats.Remove(original);
                    });
                    return;
                }

                target = CreateMessageViewItem(e.NewMessage);

                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // The index is looked up again on the main thread because earlier posted
                    // inserts may have shifted positions.
                    var index = Chats.IndexOf(original);
                    if (index >= 0)
                        Chats[index] = target;
                });
            }
        }
    }

    /// <summary>
    /// Only removes items that are currently shown; unknown ids are ignored.
    /// </summary>
    protected virtual void ChatServiceOnChatMessageRemoved(object sender, ChatMessageEventArgs e)
    {
        if (IsValidChatMessage(e.ChannelId, e.Message))
        {
            var target = MessageViewItemById(e.Message.MessageId);

            if (target is not null)
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    Chats.Remove(target);
                });
            }
        }
    }

    private bool IsValidChatMessage(string channelId, ChatMessage message)
    {
        // Accepts only events for this page's channel with a non-null message.
        return !string.IsNullOrEmpty(channelId) && channelId.Equals(ChannelId) && message is not null;
    }
    #endregion EventHandling

    #region Utilities

    private MessageViewItem MessageViewItemById(string messageId)
    {
        // Returns the first message item with that id, or null.
        return Chats.FirstOrDefault(x => x is MessageViewItem messageViewItem && messageViewItem.Value?.MessageId == messageId) as MessageViewItem;
    }

    public virtual bool IsCurrentUser(string userId)
    {
        // CurrentUserId is null until LoadPageAsync has loaded the user.
        return CurrentUserId.EqualsIgnoreCase(userId);
    }

    protected virtual bool IsHiddenMessage(ChatMessage message)
    {
        // == true turns a null result (no message or no list) into false.
        return message?.HiddenForUsers?.Any(x => IsCurrentUser(x.Id)) == true;
    }

    public virtual bool DidCurrentUserReactTo(MessageViewItem message)
    {
        return message?.Value?.Reactions?.Any(x => IsCurrentUser(x.UserId)) == true;
    }

    public virtual Task<bool> IsTeamAdminAsync()
    {
        // team is set in LoadPageAsync, so this depends on the page having loaded.
        return team.IsTeamAdminAsync();
    }
    #endregion Utilties

    protected string CurrentUserId => user?.Uuid;

    protected string ChannelId => Channel.Value.ChannelId;

    public bool CanLoadMoreItems { get; set; }

    /// <summary>
    /// Set by the view; while false, incoming messages raise UnreadCountMessages.
    /// </summary>
    public bool IsAutoScrollActive { get; set; }

    /// <summary>
    /// Optional view hook; every call in this class goes through a null check.
    /// </summary>
    public IChatViewManager ViewManager { get; set; }

    #region Services

    protected TeamService TeamService { get; }

    protected AuthenticationService AuthService { get; }

    protected RosterService RosterService { get; }

    protected IChatService ChatService { get; }

    protected TeamChannelUnreadService UnreadService { get; }

    #endregion Services
}
