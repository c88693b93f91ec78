/*
 * Backs a page that shows one team message, whose TeamMessageItem and TeamInfo come in as query
 * properties. LoadAsync reads TeamMessageItem, so Load is useful only after navigation has set it.
 * Loading sets the sender line and text type, builds the tab bar, and marks an unread message as
 * read through TeamService. Each successful update is sent as a TeamMessagesUpdateItemMessage
 * through WeakReferenceMessenger. Trashing asks for confirmation, moves the message to the Trash
 * folder, sends that message and navigates back.
 */
using Strings = LanvaNix.Resources.Strings;
namespace LanvaNix.Features;

[QueryProperty(nameof(TeamMessageItem), nameof(TeamMessageItem))]
[QueryProperty(nameof(Services.Models.TeamInfo), nameof(Services.Models.TeamInfo))]
public partial class ViewTeamMessageViewModel : LanvaNix._Common.BaseViewModel {

    #region API Service

    protected Services.TeamService TeamService { get; }

    #endregion


    #region Observable 

    [ObservableProperty]
    TeamMessageItem? teamMessageItem;

    [ObservableProperty]
    Services.Models.TeamInfo? teamInfo;

    [ObservableProperty]
    string? messageSubject;

    [ObservableProperty]
    string? messageFrom;

    /// <summary>
    /// Html unless the message mode is "plaintext", set in LoadAsync.
    /// </summary>
    [ObservableProperty]
    TextType textType;

    /// <summary>
    /// Stays null until SetTabBar builds it, and is built only once.
    /// </summary>
    [ObservableProperty]
    _Common.Components.TabBarActionModel? tabBarItems;

    #endregion


    #region Constructors

    public ViewTeamMessageViewModel(Services.TeamService teamService) {
        TeamService = teamService ?? throw new ArgumentNullException(nameof(teamService));
    }

    #endregion


    #region Load

    public virtual void Load() {
        // Runs LoadAsync on the thread pool without awaiting it, so Load returns at once.
        _ = Task.Run(LoadAsync);
    }

    protected virtual async Task LoadAsync() {
        IsLoading = true;
        // A null sender is formatted by string.Format as an empty placeholder.
        MessageFrom = string.Format(AppResourceManager["MessageFromX"].ToString(), TeamMessageItem?.Value?.FromUser);
        // The comparison ignores case: "PlainText" gives Text, while a null mode or "html" gives
        // Html.
        TextType = TeamMessageItem?.Value?.Mode?.EqualsIgnoreCase("plaintext") != true ? TextType.Html : TextType.Text;

        // A null folder name also counts as not Trash, so the tab bar is built.
        if ( TeamMessageItem?.Value?.MailFolderName?.EqualsIgnoreCase(Strings.AppResources.Trash) != true ) {
            SetTabBar();
        }

        try {
            if ( TeamMessageItem.Value.Read != true ) {
                var request = new Services.Models.UpdateTeamMessage() { Read = true };
                // Uses id 0 when the message has no id, and the returned model is wrapped in a new
                // item before it is sent.
                var updatedTeamMessage = new TeamMessageItem() { Value = await TeamService.UpdateTeamMessageAsync(TeamMessageItem?.Value?.Id ?? 0, request)! };
                _ = WeakReferenceMessenger.Default.Send(new TeamMessagesUpdateItemMessage(updatedTeamMessage));
            }
        }
        catch ( Exception e ) {
            HandleError(e);
        }

        IsLoading = false;
    }

    protected virtual void SetTabBar() {
        // Later calls keep the existing bar unchanged.
        if ( TabBarItems is null ) {
            var tabBarItems = new ObservableCollection<_Common.Components.TabBarActionItem>();
            {
                // Inbox messages get Reply, a spacer and Trash. Messages in any other folder get
                // only Trash.
                if ( TeamMessageItem?.Value?.MailFolderName?.EqualsIgnoreCase(Strings.AppResources.Inbox) == true ) {
                    tabBarItems.Add(new _Common.Components.TabBarActionItem {
                        ActionItemImage = ImageResourceManager.ReplyBlue,
                        ActionItemTitle = Strings.AppResources.Reply,
                        ActionItemCommand = new Command(() => Utils.Navigation.NavigateTo(Common.Routes.Instance.ComposeOrReplyTeamMessageRoute, ComposeTeamMessageQueryProperty.Create(TeamInfo, TeamMessageItem)))
                    });
                    tabBarItems.Add(new _Common.Components.TabBarActionItem {
                        IsEmptySpace = true
                    });
                }
                // The command runs the trash flow on a background task and passes any exception to
                // HandleError.
                tabBarItems.Add(new _Common.Components.TabBarActionItem {
                    ActionItemImage = ImageResourceManager.TrashFillBlue,
                    ActionItemTitle = Strings.AppResources.Trash,
                    ActionItemCommand = new Command(() => _ = Task.Run(async () => { try { await MoveMessageToTrashAsync(); } catch ( Exception e ) { HandleError(e); } }))
                });
            }
            // SetTabBar is called from the LoadAsync background task, so the bound property is
            // assigned on the main thread.
            _ = MainThread.InvokeOnMainThreadAsync(() => {
                TabBarItems = new _Common.Components.TabBarActionModel(tabBarItems);
            });
        }
    }

    #endregion


    #region Commands

    [RelayCommand]
    protected virtual void ShowRecipients() {
        // Only recipients with a non-blank name are listed.
        var emailRecipients = TeamMessageItem?.Value?.Recipients?.Where(x => !string.IsNullOrWhiteSpace(x.Name)).Select(x => x.Name);
        if ( emailRecipients is not null && emailRecipients.Any() ) {
            // Shows one name per line in the alert.
            var recipients = string.Join("\n", emailRecipients);
            Utils.Alerts.DisplayAlert(Strings.AppResources.EmailRecipients, recipients);
        }
    }

    [RelayCommand]
    protected virtual async Task MoveMessageToTrashAsync() {
        var areYouSure = await Utils.Alerts.DisplayActionAlertAsync(Strings.AppResources.Areyousure, Strings.AppResources.MoveMessageToTrashMessage, Strings.AppResources.Trash);
        if ( areYouSure ) {
            // Marks the message as read as well as moving it to Trash.
            var request = new Services.Models.UpdateTeamMessage { MailFolderName = Strings.AppResources.Trash, Read = true };
            var udatedEmailMessage = new TeamMessageItem() { Value = await TeamService.UpdateTeamMessageAsync(TeamMessageItem?.Value?.Id ?? 0, request)! };
            // A null result shows a generic alert and leaves the page open.
            if ( udatedEmailMessage.Value is null ) {
                Utils.Alerts.DisplayAlert(Strings.AppResources.SomethingWentWrong);
                return;
            }
            _ = WeakReferenceMessenger.Default.Send(new TeamMessagesUpdateItemMessage(udatedEmailMessage));
            // Navigates back only after the update succeeded and was sent.
            Utils.Navigation.NavigateBack();
        }
    }

    [RelayCommand]
    protected virtual void NavigateBack() {
        Utils.Navigation.NavigateBack();
    }

    #endregion
}
