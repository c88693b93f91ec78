/*
 * Drives a team roster screen that lists either players or staff for the first roster of the team
 * passed in through Shell query parameters. Load either reuses the list already built for the
 * current view or runs LoadAsync, which fetches the roster from RosterService and turns each
 * persona into a row through SetRosterItems, SortItemsByType and the row builder methods. Admins
 * see separate pending and active sections with invite and email actions; other users see one
 * sorted list. Messenger handlers edit or remove rows in place, or set forceUpdate so that the
 * next Load fetches again instead of using the cached lists.
 */
#nullable disable
using System.Collections.ObjectModel;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.Controls;
using LanvaNix.Common;
using LanvaNix.ExtensionMethods;
using LanvaNix._Common;
using LanvaNix._Common.Cells.Models;
using LanvaNix._Common.Components;
using LanvaNix._Common.Utils;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.Model;
using LanvaNix.Services.Models;

namespace LanvaNix.Features.Roster;

[QueryProperty(nameof(Team), nameof(TSTeam))]
[QueryProperty(nameof(TeamInfo), nameof(TeamInfo))]
public partial class RosterViewModel : BaseViewModel,
    IRecipient<TeamRosterUpdateItemMessage>,
    IRecipient<TeamRosterDeleteItemMessage>,
    IRecipient<TeamRosterForceUpdateMessage>
{
    /// <summary>
    /// The collection the view binds to; Load replaces it, and the section builders and message
    /// handlers add, replace or remove rows in it.
    /// </summary>
    [ObservableProperty] private ObservableCollection<ViewItem> items;

    [ObservableProperty] private string teamName;

    [ObservableProperty] private bool isAdmin;

    [ObservableProperty] private bool isStaffView;

    [ObservableProperty] private TabBarActionModel tabBarItems;

    public TSTeam Team { get; set; }

    public TeamInfo TeamInfo { get; set; }

    /// <summary>
    /// Cached row lists for each view, stored after a successful load so that switching between
    /// players and staff does not fetch again unless forceUpdate is set.
    /// </summary>
    protected ObservableCollection<ViewItem> playerItems;

    protected ObservableCollection<ViewItem> staffItems;

    protected RosterService RosterService { get; }

    protected Services.Model.Roster teamRoster;

    /// <summary>
    /// Gates both navigation to member details and the visibility of the action icon on active
    /// member rows: only the user's own team or a team they administer qualifies.
    /// </summary>
    protected bool IsRosterDetailsAccessAllowed => Team != null && (Team.IsMyTeam() || Team.IsAdmin);

    /// <summary>
    /// Lower-cased localized role name, compared case-insensitively with each persona's RosterRole
    /// to split players from staff.
    /// </summary>
    protected string RosterRoleFilterType => IsStaffView
        ? AppResources.Staff.ToLower()
        : AppResources.Player.ToLower();

    /// <summary>
    /// Holds the localized label picked in the sort sheet; SortItemsByType matches it against the
    /// last name and jersey number labels and falls back to first name for anything else.
    /// </summary>
    protected string sortByType = AppResources.FirstName;

    protected bool isSorted;
    /// <summary>
    /// When set, Load skips the cached lists and LoadAsync passes true to the roster service; it is
    /// cleared only after a non-empty roster has been built.
    /// </summary>
    protected bool forceUpdate;

    public RosterViewModel(RosterService rosterService)
    {
        RosterService = rosterService ?? throw new ArgumentNullException(nameof(rosterService));
        // Registered with the weak messenger, so the subscription alone does not keep this view
        // model alive.
        WeakReferenceMessenger.Default.Register<TeamRosterUpdateItemMessage>(this);
        WeakReferenceMessenger.Default.Register<TeamRosterForceUpdateMessage>(this);
        WeakReferenceMessenger.Default.Register<TeamRosterDeleteItemMessage>(this);
    }

    public virtual void Load()
    {
        // A fresh collection is assigned before the cache check, so a cache hit swaps it out right
        // away and a miss gives LoadAsync an empty list to fill.
        Items = new ObservableCollection<ViewItem>();

        if (!forceUpdate)
        {
            if (IsStaffView && staffItems != null)
            {
                Items = staffItems;
                return;
            }

            if (!IsStaffView && playerItems != null)
            {
                Items = playerItems;
                return;
            }
        }

        ExecuteLoadingTask(LoadAsync);
    }

    protected virtual async Task LoadAsync()
    {
        // IsAdmin is set before SetTabBar runs, because the tab bar only gets the add button when
        // the user is an admin at the time it is first built.
        TeamName = Team?.Name;
        IsAdmin = Team?.IsAdmin ?? false;

        SetTabBar();

        // With a null Team the comparison is null == 0, which is false, so control goes on to the
        // fetch with a null id.
        if (Team?.Rosters.Count == 0)
        {
            AddEmptyCell();
            return;
        }

        // Only the first roster of the team is used.
        teamRoster = await RosterService.GetTeamRosterByIdAsync(Team?.Rosters?.FirstOrDefault()?.Id, forceUpdate);

        // The empty paths leave forceUpdate set and store nothing in the cache, so the next Load
        // fetches again.
        if (teamRoster == null || teamRoster?.RosterPersonas?.Count == 0)
        {
            AddEmptyCell();
            return;
        }

        SetRosterItems();

        if (IsStaffView)
            staffItems = Items;
        else
            playerItems = Items;

        forceUpdate = false;
    }

    protected virtual void AddEmptyCell()
    {
        var title = IsStaffView ? AppResources.StaffRosterEmptyTitle : AppResources.PlayerRosterEmptyTitle;
        var secondary = IsStaffView ? AppResources.StaffRosterEmptyMessage : AppResources.PlayerRosterEmptyMessage;

        Items.Add(new EmptyCell { PrimaryText = title, SecondaryText = secondary });
    }

    /// <summary>
    /// The tab bar is built only once; the sort button must stay at index 0 because SortRosterAsync
    /// changes its icon through ActionItems[0].
    /// </summary>
    protected virtual void SetTabBar()
    {
        if (TabBarItems == null)
        {
            var tabBarItems = new ObservableCollection<TabBarActionItem>
            {
                new() { ActionItemImage = ImageResourceManager.SortOutlineBlue, ActionItemCommand = new Command(async () => await SortRosterAsync()) }
            };
            if (IsAdmin)
            {
                tabBarItems.Add(new TabBarActionItem { IsEmptySpace = true });
                tabBarItems.Add(new TabBarActionItem { ActionItemTitle = AppResources.Add, ActionItemImage = ImageResourceManager.AddPerson, ActionItemCommand = new Command(async () => await AddNewMemberFABAsync()) });
            }

            // The assignment is posted to the main thread and not awaited, because LoadAsync may
            // be running off the UI thread.
            _ = MainThread.InvokeOnMainThreadAsync(() => { TabBarItems = new TabBarActionModel(tabBarItems); });
        }
    }

    protected virtual void SetRosterItems()
    {
        // Roles are matched against the current view's filter, so one roster holds both players
        // and staff.
        var rosterItems = teamRoster?.RosterPersonas?.Where(x => x.RosterRole.EqualsIgnoreCase(RosterRoleFilterType));

        if (rosterItems == null || !rosterItems.Any())
        {
            AddEmptyCell();
            return;
        }

        // Non-admins get a flat, sorted list of active-style rows with no headers and no split by
        // invitation status.
        if (!IsAdmin)
        {
            rosterItems = SortItemsByType(rosterItems);
            rosterItems?.Select(GetRosterPersonaViewItemRecord)?.Select(GetRosterActiveMemberItem)?.ToList()?.ForEach(Items.Add);
            return;
        }

        // Any persona whose invitation status is not "accepted", including one with no invitation
        // at all, counts as pending, and the pending section is added before the active one.
        var pendingMembers =
            rosterItems?.Where(x => !(x.Invitation?.Status).EqualsIgnoreCase("accepted"));

        if (pendingMembers != null && pendingMembers.Any())
        {
            pendingMembers = SortItemsByType(pendingMembers);
            AddPendingMembers(pendingMembers);
        }

        var activeMembers =
            rosterItems?.Where(x => (x.Invitation?.Status).EqualsIgnoreCase("accepted"));

        if (activeMembers != null && activeMembers.Any())
        {
            activeMembers = SortItemsByType(activeMembers);
            AddActiveMembers(activeMembers);
        }
    }

    protected virtual void AddActiveMembers(IEnumerable<RosterPersona> activeMembers)
    {
        var title = IsStaffView ? AppResources.ActiveStaff : AppResources.ActivePlayers;

        AddHeaderCell(title);

        if (activeMembers != null)
            activeMembers?.Select(GetRosterPersonaViewItemRecord)?.Select(GetRosterActiveMemberItem)?.ToList()?.ForEach(Items.Add);
    }

    protected virtual void AddPendingMembers(IEnumerable<RosterPersona> pendingMembers)
    {
        var title = IsStaffView ? AppResources.PendingStaff : AppResources.PendingPlayers;
        var secondary = AppResources.Playerswhohavenotclaimedtheirteaminvite;

        AddHeaderCell(title, secondary);

        var pendingMemberPersonaRecords = pendingMembers?.Select(GetRosterPersonaViewItemRecord);
        // Rows with no email are added first, then rows with an email; each group keeps the sorted
        // order because Where does not reorder.
        pendingMemberPersonaRecords?.Where(x => string.IsNullOrWhiteSpace(x?.Email)).Select(GetMemberMissingEmailViewItem).ToList().ForEach(Items.Add);
        pendingMemberPersonaRecords?.Where(x => !string.IsNullOrWhiteSpace(x?.Email)).Select(GetRosterPendingMemberViewItem).ToList().ForEach(Items.Add);
    }

    protected virtual RosterPersonaViewItemRecord GetRosterPersonaViewItemRecord(RosterPersona rosterPersona)
    {
        var largeImageUrl = rosterPersona?.Headshot?.ImageUrls?.Large ?? string.Empty;
        // Initials become the avatar placeholder when no large headshot URL is present.
        var initials = rosterPersona.Name.GetInitials() ?? string.Empty;
        var avatar = new Avatar { ImageUrl = largeImageUrl, PlaceholderLetters = initials };

        var personaName = rosterPersona?.Name ?? string.Empty;
        var personaId = rosterPersona?.Id ?? string.Empty;

        var personaSecondaryText = IsStaffView ? GetStaffSecondaryText(rosterPersona) : GetPlayerSecondaryText(rosterPersona);
        var personaEmail = rosterPersona?.Invitation?.EmailAddress ?? string.Empty;

        var cellOnClickCommand = new Command(() => NavigateToMemberDetails(rosterPersona));
        // The edit command opens the prompt in adding mode when the persona had no invitation
        // email when the row was built.
        var editEmailOnClickCommand = new Command(() => EditEmail(rosterPersona, string.IsNullOrWhiteSpace(personaEmail)));

        return new RosterPersonaViewItemRecord(avatar, personaName, personaId, rosterPersona, personaSecondaryText, personaEmail, cellOnClickCommand, editEmailOnClickCommand);
    }

    protected virtual ViewItem GetRosterPendingMemberViewItem(RosterPersonaViewItemRecord personaViewItemRecord)
    {
        var resendInviteOnClickCommand = new Command(() => ResendInvite(personaViewItemRecord?.PersonaId));

        var viewItem = new RosterPendingMemberItem
        {
            Avatar = personaViewItemRecord?.Avatar,
            PrimaryText = personaViewItemRecord?.PersonaName,
            PersonaId = personaViewItemRecord?.PersonaId,
            SecondaryText = personaViewItemRecord?.SecondaryText,
            EmailAddress = personaViewItemRecord?.Email,
            OnCellClickCommand = personaViewItemRecord?.OnCellClickedCommand,
            OnResendInviteClickCommand = resendInviteOnClickCommand,
            OnEditEmailClickCommand = personaViewItemRecord?.OnEditEmailCommand,
        };

        return viewItem;
    }

    protected virtual ViewItem GetMemberMissingEmailViewItem(RosterPersonaViewItemRecord personaViewItemRecord)
    {
        var viewItem = new RosterMemberMissingEmailItem
        {
            Avatar = personaViewItemRecord?.Avatar,
            PrimaryText = personaViewItemRecord?.PersonaName,
            PersonaId = personaViewItemRecord?.PersonaId,
            ErrorMessage = AppResources.MissingEmailAddress,
            LinkTitle = AppResources.AddEmail,
            SecondaryText = personaViewItemRecord?.SecondaryText,
            OnCellClickCommand = personaViewItemRecord?.OnCellClickedCommand,
            OnAddEmailClickCommand = new Command(() => EditEmail(personaViewItemRecord?.RosterPersona, isAddingEmail: true))
        };

        return viewItem;
    }

    /// <summary>
    /// Runs as async void from a command. Cancelling the prompt or entering a blank value returns
    /// without any change, and an invalid address shows an alert before any service call is made.
    /// </summary>
    protected virtual async void EditEmail(RosterPersona persona, bool isAddingEmail = false)
    {
        var title = string.Format(AppResources.EditPersonsEmailAddress, persona?.FirstName);
        var message = AppResources.EnterANewEmailAddressAndResendTeamInvite;
        if (isAddingEmail)
        {
            title = string.Format(AppResources.AddPersonsEmailAddress, persona?.FirstName);
            message = AppResources.EnterAnEmailAddressAndSendTeamInvite;
        }

        var prompt = await Shell.Current.DisplayPromptAsync
            (title,
                message,
                AppResources.SendInvite,
                AppResources.Cancel,
                AppResources.EmailEntryLabel);
        if (string.IsNullOrWhiteSpace(prompt))
            return;

        var isValidEmail = prompt.IsValidEmailAddress();
        if (!isValidEmail)
        {
            Alerts.DisplayAlert(AppResources.InvalidEmailAddress);
            return;
        }

        var request = new Services.Models.RosterInviteRemindResponse { EmailAddress = prompt };
        // Adding and updating an email call two separate service methods with the same request
        // body.
        var isEmailUpdated = isAddingEmail
            ? await RosterService.AddRosteredPersonaEmailAddressAsync(persona?.Id, request)
            : await RosterService.UpdateRosteredPersonaEmailAddressAsync(persona?.Id, request);
        // The row is looked up by persona id among RosterActiveMemberItem rows; if the service
        // reports failure or no such row is found, only an error alert is shown.
        var item = Items?.OfType<RosterActiveMemberItem>().FirstOrDefault(x => x.PersonaId == persona.Id);

        if (!isEmailUpdated || item == null)
        {
            Alerts.DisplayAlert(AppResources.Error);
            return;
        }

        var itemIndex = Items.IndexOf(item);
        if (isAddingEmail)
        {
            // In adding mode the row is replaced at the same index by a pending row built from a
            // copy of the record whose Email is the newly entered address.
            Items.RemoveAt(itemIndex);
            var personaViewItemRecord = GetRosterPersonaViewItemRecord(persona);
            Items?.Insert(itemIndex, GetRosterPendingMemberViewItem(personaViewItemRecord with { Email = prompt }));
        }
        else
        {
            ((RosterPendingMemberItem)item).EmailAddress = prompt;
            // Assigning the same item back to its index raises a replace notification so that the
            // list redraws the row.
            Items[itemIndex] = item;
        }

        // Requests the roster again with a forced update and does not await the result before
        // showing the toast.
        _ = RosterService.GetTeamRosterByIdAsync(Team?.Rosters?.FirstOrDefault()?.Id, true);

        await Toast.Make(AppResources.InviteSentSuccesfully).Show();
    }

    protected virtual void NavigateToMemberDetails(RosterPersona persona)
    {
        if (!IsRosterDetailsAccessAllowed)
            return;

        Navigation.NavigateTo(Routes.Instance.TeamRosterMemberDetailRoute, RosterMemberDetailQueryProperty.Create(Team, TeamInfo, persona, teamRoster.Id), true);
    }

    protected virtual void ResendInvite(string memberId) =>
        ExecuteLoadingTask(async () =>
        {
            var result = await RosterService.RosterInviteRemindByIdAsync(memberId);
            Alerts.DisplayAlert(result ? AppResources.InviteSentSuccesfully : AppResources.SomethingWentWrong, null);
        }, true);

    protected virtual ViewItem GetRosterActiveMemberItem(RosterPersonaViewItemRecord personaViewItemRecord)
    {
        var viewItem = new RosterActiveMemberItem
        {
            Avatar = personaViewItemRecord?.Avatar,
            PersonaId = personaViewItemRecord?.PersonaId,
            PrimaryText = personaViewItemRecord?.PersonaName,
            SecondaryText = personaViewItemRecord?.SecondaryText,
            IsActionIconVisible = IsRosterDetailsAccessAllowed,
            OnCellClickCommand = personaViewItemRecord?.OnCellClickedCommand,
        };

        return viewItem;
    }

    /// <summary>
    /// Uses the value of the first extended attribute whose key is "title" or the localized staff
    /// role name, or an empty string if there is none.
    /// </summary>
    protected virtual string GetStaffSecondaryText(RosterPersona staff) => staff?.ExtendedAttributes?.FirstOrDefault(x => x.Key.EqualsIgnoreCase("title") || x.Key.EqualsIgnoreCase(AppResources.StaffRole))?.Value ?? string.Empty;

    /// <summary>
    /// Builds "#" plus the jersey number, then " - " and the positions text when both exist. For
    /// jersey "10" with positions it gives "#10 - " followed by the SequentialCommas output; with
    /// only positions it gives the positions text; with neither it returns an empty string.
    /// </summary>
    protected virtual string GetPlayerSecondaryText(RosterPersona player)
    {
        var playerJerseyNumber = string.Empty;
        var hasPlayerPositions = player?.Positions?.Count > 0;
        var hasJerseyNumber = !string.IsNullOrWhiteSpace(player?.JerseyNumber);
        if (hasJerseyNumber)
            playerJerseyNumber = "#" + player?.JerseyNumber;

        if (hasPlayerPositions)
        {
            var playerPositions = player?.Positions?.ToList().SequentialCommas();
            playerJerseyNumber += hasJerseyNumber ? " - " : string.Empty;
            playerJerseyNumber += playerPositions;
        }

        return playerJerseyNumber;
    }

    /// <summary>
    /// Jersey sort puts parseable numbers first (key 1 sorted descending), in ascending numeric
    /// order, and all others last with int.MaxValue as their key. For example "12", "A", "7"
    /// becomes 7, 12, A. LINQ ordering is stable, so ties keep their input order.
    /// </summary>
    protected virtual IEnumerable<RosterPersona> SortItemsByType(IEnumerable<RosterPersona> members)
    {
        var isSortByLastName = sortByType.EqualsIgnoreCase(AppResources.LastName);
        var isSortByJerseyNumber = sortByType.EqualsIgnoreCase(AppResources.JerseyNumber);

        IEnumerable<RosterPersona> sortedMembers;
        if (isSortByLastName)
            sortedMembers = members?.OrderBy(x => x.LastName)?.ThenBy(x => x.FirstName);
        else if (isSortByJerseyNumber)
            sortedMembers = members?.OrderByDescending(x => int.TryParse(x.JerseyNumber, out var _) ? 1 : 0)?.ThenBy(x => int.TryParse(x.JerseyNumber, out var y) ? y : int.MaxValue);
        else
            sortedMembers = members?.OrderBy(x => x.FirstName)?.ThenBy(x => x.LastName);

        return sortedMembers;
    }

    [RelayCommand]
    protected virtual void ShareTeam() => ShareUtil.ShareText(AppResources.ShareAppMessage);

    [RelayCommand]
    protected virtual async Task SortRosterAsync()
    {
        var actions = new List<string>
        {
            AppResources.FirstName,
            AppResources.LastName,
        };
        // Jersey number sorting is offered only in the player view.
        if (!IsStaffView)
            actions.Add(AppResources.JerseyNumber);

        var action = await Alerts.DisplayActionSheetAsync(AppResources.SortBy, null, null, actions.ToArray());
        if (action == AppResources.Cancel)
            return;

        // Any result other than the Cancel label is stored, and SortItemsByType treats an unknown
        // value as a first-name sort.
        sortByType = action;

        // A filled icon marks any sort other than the default first-name order.
        if (action != AppResources.FirstName)
            TabBarItems.ActionItems[0].ActionItemImage = ImageResourceManager.SortFillBlue;
        else
            TabBarItems.ActionItems[0].ActionItemImage = ImageResourceManager.SortOutlineBlue;

        // Forcing the update makes Load rebuild the rows in the new order, and it also makes the
        // service fetch again.
        forceUpdate = true;
        Load();
    }

    protected virtual async Task AddNewMemberFABAsync()
    {
        var actions = new List<string>
        {
            AppResources.Player,
            AppResources.Staff
        };

        // The chosen label decides whether the create screen opens for staff; any choice other
        // than Staff opens it for a player.
        var action = await Alerts.DisplayActionSheetAsync(null, null, null, actions.ToArray());
        if (action == AppResources.Cancel)
            return;
        
        Navigation.NavigateTo(Routes.Instance.CreateOrEditMemberRoute, RosterMemberCreateQueryProperty.Create(Team, TeamInfo, null, null, action.EqualsIgnoreCase(AppResources.Staff), null, teamRoster?.Id), true);
        // Set after navigation so that returning to this page reloads the roster and shows the new
        // member.
        MainThread.BeginInvokeOnMainThread(() => { forceUpdate = true; });
    }

    protected virtual void AddHeaderCell(string title, string secondary = "")
    {
        var item = new HeaderCellModel
        {
            PrimaryText = title,
            SecondaryText = secondary
        };

        Items.Add(item);
    }

    /// <summary>
    /// The index is captured when the message arrives, and the avatar change and reassignment run
    /// later on the main thread; the same row object is reassigned so the list redraws it with the
    /// new headshot URL.
    /// </summary>
    public virtual void Receive(TeamRosterUpdateItemMessage message)
    {
        var oldItem = Items.OfType<RosterActiveMemberItem>()?.FirstOrDefault(x => x.PersonaId.Equals(message.Value.Id));
        if (oldItem != null)
        {
            var pos = Items.IndexOf(oldItem);

            MainThread.BeginInvokeOnMainThread(() =>
            {
                var newItem = oldItem;
                newItem.Avatar.ImageUrl = message.Value?.Headshot?.ImageUrls?.Large;
                Items[pos] = newItem;
            });
        }
    }

    /// <summary>
    /// Only RosterActiveMemberItem rows are searched; a message with no value, or one that matches
    /// no row, is ignored.
    /// </summary>
    public virtual void Receive(TeamRosterDeleteItemMessage message)
    {
        if (message == null || message?.Value == null)
            return;

        var oldItem = Items?.OfType<RosterActiveMemberItem>()?.FirstOrDefault(x => x?.PersonaId == message?.Value?.Id);
        if (oldItem != null)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                Items.Remove(oldItem);
            });
        }
    }

    /// <summary>
    /// Only a true value sets forceUpdate, so the cached lists are bypassed on the next Load and
    /// not right away.
    /// </summary>
    public virtual void Receive(TeamRosterForceUpdateMessage message)
    {
        if (message?.Value != true)
            return;

        MainThread.BeginInvokeOnMainThread(() => { forceUpdate = true; });
    }

    /// <summary>
    /// Bundles the values shared by the active, pending and missing-email row builders, so each
    /// persona is mapped to its avatar, texts and commands in one place.
    /// </summary>
    protected record RosterPersonaViewItemRecord(
        Avatar Avatar,
        string PersonaName,
        string PersonaId,
        RosterPersona RosterPersona,
        string SecondaryText,
        string Email,
        Microsoft.Maui.Controls.Command OnCellClickedCommand,
        Microsoft.Maui.Controls.Command OnEditEmailCommand);
}
