/*
 * Shows a team's messages in inbox, sent and trash tabs. The first time a tab is shown it fetches
 * that tab's first 30 messages, newest first, from TeamService and caches the list. Messages
 * points at the current tab's cached list, and Items is rebuilt from it whenever it changes.
 * Update and new-item messages from the weak-reference messenger patch these cached lists on the
 * main thread. The commands navigate to compose, to the message view and back.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using LanvaNix._Common;
using LanvaNix._Common.Cells.Models;
using LanvaNix._Common.Components;
using LanvaNix._Common.Utils;
using LanvaNix.Common;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.Models;

namespace LanvaNix.Features;

[QueryProperty("TeamInfo", "TeamInfo")]
public partial class TeamMessagesViewModel : BaseViewModel, IRecipient<TeamMessagesUpdateItemMessage>, IRecipient<TeamMessagesNewItemMessage>
{
    [ObservableProperty]
    private TeamInfo teamInfo;

    [ObservableProperty]
    private ObservableCollection<TeamMessageItem> items;

    [ObservableProperty]
    private bool isInboxSelected;

    [ObservableProperty]
    private bool isSentSelected;

    [ObservableProperty]
    private bool isTrashSelected;

    [ObservableProperty]
    private string noMessagesCopy;

    [ObservableProperty]
    private TabBarActionModel? tabBarItems;

    /// <summary>
    /// Set after the first successful inbox fetch, so later Load calls do not fetch again; a failed
    /// fetch leaves it false and the next Load retries.
    /// </summary>
    protected bool init;
    /// <summary>
    /// Per-tab caches: null means the tab has not been fetched yet, while an empty list means it
    /// was fetched and had no messages.
    /// </summary>
    protected List<TeamMessageItem>? InboxMessages;
    protected List<TeamMessageItem>? SentMessages;
    protected List<TeamMessageItem>? TrashMessages;

    protected TeamService TeamService { get; }

    /// <summary>
    /// Falls back to 0 when navigation has not supplied a TeamInfo.
    /// </summary>
    protected int TeamId => TeamInfo?.Id ?? 0;

    /// <summary>
    /// Holds the same list object as the current tab's cache, not a copy, so removing from it also
    /// removes from that cache.
    /// </summary>
    protected List<TeamMessageItem>? Messages = new();

    public TeamMessagesViewModel(TeamService teamService)
    {
        TeamService = teamService ?? throw new ArgumentNullException(nameof(teamService));

        // Weak registration lets the view model be collected without unregistering; both Receive
        // overloads are reached through these registrations.
        WeakReferenceMessenger.Default.Register<TeamMessagesUpdateItemMessage>(this);
        WeakReferenceMessenger.Default.Register<TeamMessagesNewItemMessage>(this);

        // Matches LoadAsync, which shows the inbox first.
        IsInboxSelected = true;
    }

    public virtual void Load()
    {
        // Fire-and-forget: LoadAsync runs on a pool thread and handles its own errors through
        // HandleError.
        Task.Run(LoadAsync);
    }

    protected virtual async Task LoadAsync()
    {
        IsLoading = true;

        SetTabBar();

        try
        {
            if (!init)
            {
                var inboxMessages = await TeamService.GetTeamMessagesAsync(TeamId, 1, 30, sortDirection: "desc", type: AppResources.Inbox, sortColumn: "messages.created_at");

                InboxMessages = inboxMessages
                    .Select(x => new TeamMessageItem()
                    {
                        Value = x
                    }).ToList();                    

                // The empty-list text is set here only when the inbox is empty, whereas tab
                // switches set it every time.
                if (InboxMessages.Count == 0)
                {
                    NoMessagesCopy = string.Format(AppResourceManager["NoMessageMessage"].ToString(), AppResources.Inbox);
                }                

                Messages = InboxMessages;

                Items = new ObservableCollection<TeamMessageItem>(Messages);
                init = true;
            }
        }
        catch (Exception ex)
        {
            HandleError(ex);
        }

        // Reached after success or after a handled error, so the loading flag is cleared either
        // way.
        IsLoading = false;
    }

    protected virtual void SetTabBar()
    {
        // The tab bar is built once; later loads keep the existing model.
        if (TabBarItems is null)
        {
            var tabBarItems = new ObservableCollection<TabBarActionItem>();

            tabBarItems.Add(new TabBarActionItem()            
            {
                ActionItemImage = ImageResourceManager.PlusBlue,
                ActionItemCommand = new Command(() =>
                {
                    // The plus action opens the compose route for the current team with no message
                    // passed.
                    Navigation.NavigateTo(Routes.Instance.ComposeOrReplyTeamMessageRoute, ComposeTeamMessageQueryProperty.Create(TeamInfo, null), true);
                })
            });

            //make sure on gui thread.
            MainThread.InvokeOnMainThreadAsync(() => TabBarItems = new TabBarActionModel(tabBarItems));
        }
    }

    [RelayCommand]
    protected virtual async Task TabbarSelectedAsync(string tabTitle)
    {
        // All three flags are cleared first so that exactly one tab is selected after the switch
        // below.
        IsInboxSelected = false;
        IsSentSelected = false;
        IsTrashSelected = false;

        try
        {
        // Matching uses the lower-cased title: "sent" and "trash" pick those tabs, and any other
        // title falls back to the inbox. A null title throws here and goes to HandleError.
        switch (tabTitle.ToLower())
        {
            case "sent":
                IsSentSelected = true;
                NoMessagesCopy = string.Format(AppResourceManager["NoMessageMessage"].ToString(), AppResources.Sent);
                if (SentMessages == null)
                {
                    // The loading flag is raised only when a fetch is needed; a cached tab
                    // switches without one.
                    IsLoading = true;
                    var sentMessages = await TeamService.GetTeamMessagesAsync(TeamId, 1, 30, sortDirection: "desc", type: AppResources.Sent, sortColumn: "messages.created_at");
                    SentMessages = sentMessages
                        .Select(x => new TeamMessageItem()
                        {
                            Value = x
                        }).ToList();
                }

                Messages = SentMessages!;
                break;
            case "trash":
                IsTrashSelected = true;
                NoMessagesCopy = string.Format(AppResourceManager["NoMessageMessage"].ToString(), AppResources.Trash);
                if (TrashMessages == null)
                {
                    IsLoading = true;
                    var trashMessages = await TeamService.GetTeamMessagesAsync(TeamId, 1, 30, sortDirection: "desc", type: AppResources.Trash, sortColumn: "messages.created_at");
                    TrashMessages = trashMessages
                        .Select(x => new TeamMessageItem()
                        {
                            Value = x
                        }).ToList();
                }

                Messages = TrashMessages;
                break;
            default:
                IsInboxSelected = true;
                NoMessagesCopy = string.Format(AppResourceManager["NoMessageMessage"].ToString(), AppResources.Inbox);
                if (InboxMessages == null)
                {
                    IsLoading = true;
                    var inboxMessages = await TeamService.GetTeamMessagesAsync(TeamId, 1, 30, sortDirection: "desc", type: AppResources.Inbox, sortColumn: "messages.created_at");
                    InboxMessages = inboxMessages
                        .Select(x => new TeamMessageItem()
                        {
                            Value = x
                        }).ToList();
                }

                Messages = InboxMessages;
                break;
        }

        // A new collection replaces Items, so the bound list is refreshed as a whole.
        Items = new ObservableCollection<TeamMessageItem>(Messages!);
        }
        catch (Exception ex)
        {
            HandleError(ex);
        }

        IsLoading = false;
    }

    [RelayCommand]
    protected virtual void MessageClicked(TeamMessageItem? message)
    {        
        // The clicked item is passed to the view page together with the team.
        Navigation.NavigateTo(Routes.Instance.ViewTeamMessageRoute, ViewTeamMessageQueryProperty.Create(TeamInfo, message), true);
    }

    [RelayCommand]
    protected virtual void NavigateBack()
    {
        //This app is using URI based navigation.
        Navigation.NavigateBack(null, "..");
    }

    public virtual void Receive(TeamMessagesUpdateItemMessage message)
    {
        // Looks only in the current tab's list, matching by message Id; if the item is not there,
        // nothing changes.
        var oldItem = Messages?.FirstOrDefault(x => x.Value.Id.Equals(message.Value.Value.Id));

        if (oldItem != null)
        {
            // The index is taken before dispatching, so the removal on the main thread uses this
            // position.
            var pos = Messages!.IndexOf(oldItem);
            
            MainThread.BeginInvokeOnMainThread(() =>
            {                
                var newItem = oldItem;                

                // The existing item object is changed in place; only Read, and the folder name
                // when moving to trash, are copied from the incoming message.
                newItem.Value.Read = message.Value.Value.Read;

                if (string.Equals(message.Value.Value.MailFolderName, AppResources.Trash, StringComparison.InvariantCultureIgnoreCase))
                {
                    newItem.Value.MailFolderName = message.Value.Value.MailFolderName;

                    // Because Messages is the tab's cache itself, this also drops the item from
                    // that cached list.
                    Messages.RemoveAt(pos);

                    // If trash was never fetched it stays null, and the first visit to the trash
                    // tab fetches it from the service.
                    if (TrashMessages is not null)
                    {
                        TrashMessages.Add(newItem);
                        // Re-sorting after the append keeps trash in descending SentOn order.
                        TrashMessages = TrashMessages.OrderByDescending(x => x.Value.SentOn).ToList();
                    }
                }

                Items = new(Messages);
            });
        }
    }

    public virtual void Receive(TeamMessagesNewItemMessage message)
    {
        // Only messages whose originator matches the team's name, ignoring case, are handled.
        if (string.Equals(message.Value.Value.OriginatorName, TeamInfo?.Name, StringComparison.InvariantCultureIgnoreCase))
        {
            // A message that already has SentOn is ignored; one without gets the local current
            // time as its send time.
            if (!message.Value.Value.SentOn.HasValue)
            {
                message.Value.Value.SentOn = default(DateTime);
                message.Value.Value.SentOn = DateTime.Now;

                // If the sent list was never fetched, nothing is inserted; the first visit to the
                // sent tab loads it from the service instead.
                if (SentMessages is not null)
                {

                    MainThread.InvokeOnMainThreadAsync(() =>
                    {
                        // Inserting at index 0 keeps the newest message first; Items is rebuilt
                        // only when the sent tab is the one on screen.
                        SentMessages.Insert(0, message.Value);

                        if (IsSentSelected)
                        {
                            Items = new ObservableCollection<TeamMessageItem>(SentMessages);
                        }
                    });
                }
            }
        }
    }
}

/// <summary>
/// Wraps a TeamMessage with display strings for the message list.
/// </summary>
public class TeamMessageItem : ViewItem<TeamMessage>
{
    /// <summary>
    /// Null when the message has no SentOn; otherwise gives the abbreviated month, the unpadded
    /// day, the year and 12-hour time with AM/PM.
    /// </summary>
    public string? SentOnDisplayDate => Value.SentOn?.ToString("MMM d, yyyy h:mm tt");

    /// <summary>
    /// In the sent folder with at least one recipient, the row shows who the message went to; in
    /// other folders, or with no recipients, it shows the sender.
    /// </summary>
    public string? RecipientDisplay => Value.MailFolderName.Equals(AppResources.Sent, StringComparison.InvariantCultureIgnoreCase)
        && Value.Recipients.Count >= 1
            ? MessageTo
            : MessageFrom;

    /// <summary>
    /// For three recipients whose first is named A, this gives "To: A +2 more"; with one recipient
    /// the suffix is empty.
    /// </summary>
    public string? MessageTo => $"To: {Value.Recipients.First().Name}{(Value.Recipients.Count > 1 ? $" +{Value.Recipients.Count - 1} more" : string.Empty)}";

    public string? MessageFrom => $"From: {Value.FromUser}";

    public bool HasMultipleRecipients => Value.Recipients.Count > 1;
}
