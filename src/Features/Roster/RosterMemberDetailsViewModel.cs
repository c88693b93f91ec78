/*
 * Builds and drives the roster member detail screen: one persona from Shell navigation becomes a
 * list of view cells for the avatar, pending invite, contacts and guardians, profile info, team
 * manager toggle and per-module stats. LoadPageAsync first fetches the fuller rostering persona.
 * It then picks sections from admin status, invitation status and roster role, and replaces Items
 * in one step on the main thread. Admin actions (remove, edit, add guardian, avatar change, email
 * edit, permission toggle) call RosterService or PersonaProvider and then update Items in place or
 * broadcast roster messages. Incoming update messages swap the persona and reload the page.
 */
using System.Collections.ObjectModel;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;


using LanvaNix._Common;
using LanvaNix._Common.Cells;
using LanvaNix._Common.Cells.Models;
using LanvaNix._Common.Components;
using LanvaNix._Common.Utils;
using LanvaNix.Common;
using LanvaNix.ExtensionMethods;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.Model;
using LanvaNix.Services.Models;

namespace LanvaNix.Features.Roster;

[QueryProperty(nameof(RosterMemberPersona), "RosterPersona")]
[QueryProperty(nameof(TeamInfo), "TeamInfo")]
[QueryProperty(nameof(Team), "TSTeam")]
[QueryProperty(nameof(RosterId), "RosterId")]
public partial class RosterMemberDetailsViewModel : BaseViewModel,
    IRecipient<RosterMemberUpdateItemMessage>,
    IRecipient<ForceUpdateRosterMemberDetailsItemMessage>
{
    /// <summary>
    /// Cells bound by the page. LoadPageAsync replaces the whole collection, while EditEmail and
    /// the avatar update change single entries in place.
    /// </summary>
    [ObservableProperty]
    ObservableCollection<ViewItem> items;

    [ObservableProperty] RosterPersona rosterMemberPersona;

    [ObservableProperty] TabBarActionModel tabBarItems;

    /// <summary>
    /// Fuller record loaded on each page load from RosterMemberPersona's PersonaId. It supplies
    /// owner contact data, the privacy flag and the active and pending guardians.
    /// </summary>
    protected RosteringPersona rosteringPersona;

    /// <summary>
    /// Set by GetAvatar and passed on to the edit screen by EditMemberProfileFAB, so it holds the
    /// model from the most recent load.
    /// </summary>
    protected AvatarComponentModel avatar;

    public TSTeam Team { get; set; }
    public string RosterId { get; set; }
    public TeamInfo TeamInfo { get; set; }

    protected RosterService RosterService { get; }
    protected TeamService TeamService { get; }
    protected SEUserPersonaRefitProviderService PersonaProvider { get; }

    /// <summary>
    /// False until Team is set, so every admin-only section and action stays hidden without a team.
    /// </summary>
    protected bool AmIAdmin => Team?.IsAdmin ?? false;

    /// <summary>
    /// A member counts as active only when the invitation status is "accepted" in any letter case.
    /// A missing persona, invitation or status gives false.
    /// </summary>
    protected bool IsActiveRosterMember => RosterMemberPersona?.Invitation?.Status
        .EqualsIgnoreCase("accepted") ?? false;

    protected bool IsStaffMember =>
        RosterMemberPersona?.RosterRole.EqualsIgnoreCase("staff") ?? false;

    /// <summary>
    /// Both sides are nullable, so two nulls compare equal and also count as the owner account.
    /// </summary>
    bool IsOwnerAccount => rosteringPersona?.OwnerPersonaId == RosterMemberPersona?.PersonaId;

    bool IsAccountOwnerOrAdmin => AmIAdmin || IsOwnerAccount;

    public RosterMemberDetailsViewModel(RosterService rosterService, TeamService teamService,
        SEUserPersonaRefitProviderService personaProvider)
    {
        RosterService = rosterService ?? throw new ArgumentNullException(nameof(rosterService));
        TeamService = teamService ?? throw new ArgumentNullException(nameof(teamService));

        PersonaProvider =
            personaProvider ?? throw new ArgumentNullException(nameof(personaProvider));

        // Weak registration lets the messenger drop this view model once nothing else references
        // it; the two Receive methods handle these messages.
        WeakReferenceMessenger.Default.Register<RosterMemberUpdateItemMessage>(this);
        WeakReferenceMessenger.Default.Register<ForceUpdateRosterMemberDetailsItemMessage>(this);
    }

    /// <summary>
    /// Section order is fixed: avatar, pending invite (admin, not yet accepted), contacts
    /// (accepted), profile info, team manager toggle (admin and staff), and stats (TeamInfo
    /// present). For example, an admin viewing an accepted staff member gets avatar, contacts,
    /// profile, toggle and possibly stats, but no pending block.
    /// </summary>
    protected override async Task LoadPageAsync(PageLoadArgs loadArgs)
    {
        var viewItems = new List<ViewItem>();

        var avatarCell = GetAvatar();
        viewItems.Add(avatarCell);

        var personaIdString = RosterMemberPersona?.PersonaId.ToString() ?? string.Empty;
        // Without a persona the id string is empty. When no rostering persona comes back the
        // method returns before Items is set, so the page keeps its earlier cells.
        rosteringPersona = await RosterService?.RosteringPersonasByIdAsync(personaIdString, loadArgs.ForceDataReload);
        if (rosteringPersona is null)
            return;

        if (AmIAdmin)
        {
            // The tab bar is built only for admins; non-admins never get TabBarItems assigned
            // here.
            SetTabBar();

            if (!IsActiveRosterMember)
            {
                var pendingMemberViewItem = GetPendingMemberViewItem(RosterMemberPersona) ?? [];
                ValidateAndAddViewItems(viewItems, pendingMemberViewItem);
            }
        }

        if (IsActiveRosterMember)
        {
            var contactViewItem = GetActiveMemberContacts() ?? [];
            ValidateAndAddViewItems(viewItems, contactViewItem);
        }

        var profileInfoCells = AddProfileInfoCells() ?? [];
        ValidateAndAddViewItems(viewItems, profileInfoCells);

        if (AmIAdmin && IsStaffMember)
        {
            var teamManagerToggle = GetTeamMangerToggle() ?? [];
            ValidateAndAddViewItems(viewItems, teamManagerToggle);
        }

        if (TeamInfo is not null)
        {
            var stats = await SetStatsAsync();
            var statsViewItem = stats ?? [];
            ValidateAndAddViewItems(viewItems, statsViewItem);
        }

        // The list is built off the UI thread. Assigning a new collection on the main thread
        // raises one property change instead of one per cell.
        MainThread.BeginInvokeOnMainThread(() => { Items = new ObservableCollection<ViewItem>(viewItems); });
    }

    /// <summary>
    /// Appends only non-empty batches and returns the same list it was given, so callers can ignore
    /// the return value.
    /// </summary>
    protected virtual List<ViewItem> ValidateAndAddViewItems(List<ViewItem> viewItems,
        List<ViewItem> viewItemsAdding)
    {
        if (viewItemsAdding is null || !viewItemsAdding.Any())
            return viewItems;

        viewItems.AddRange(viewItemsAdding);
        return viewItems;
    }

    protected virtual List<ViewItem> GetActiveMemberContacts()
    {
        var contactInfo = new List<ViewItem>();

        // The header and owner cell come first, then guardians. The owner cell may be the private
        // placeholder from GetOwnerContactCells.
        var header = GetHeaderCell(AppResources.ContactInformation) ?? new ViewItem();
        contactInfo.Add(header);

        var ownerCell = GetOwnerContactCells() ?? new ViewItem();
        contactInfo.Add(ownerCell);

        var guardians = GetGuardiansCells() ?? [];
        contactInfo.AddRange(guardians);

        return contactInfo;
    }

    /// <summary>
    /// Builds one stats cell per stat module that has both season totals and game results for this
    /// player. Season and subseason ids fall back to 0 when TeamInfo has no current season or
    /// subseason.
    /// </summary>
    protected virtual async Task<List<ViewItem>> SetStatsAsync()
    {
        var statsItems = new List<ViewItem>();

        var statModules = await TeamService.GetStatModulesAsync(TeamInfo);
        var teamSeason = TeamInfo?.Seasons?.FirstOrDefault(x => x.Current);
        var subseasonId = teamSeason?.Subseasons?.FirstOrDefault(x => x.Current)?.Id ?? 0;
        var seasonId = teamSeason?.SeasonTeamId ?? 0;

        List<Stat> allPlayerStats = await TeamService.GetPlayerStatsAsync(statModules, TeamInfo?.Id ?? 0, seasonId, subseasonId);
        // Totals for all players are narrowed to this member by comparing PlayerId, as text, with
        // OriginatorId in any letter case.
        var playerStats =
            allPlayerStats?.Where(x => x.PlayerId.ToString()
                .EqualsIgnoreCase(RosterMemberPersona?.OriginatorId)).ToList();

        var allPlayerGameStats =
            await TeamService.GetPlayerGameStatsAsync(statModules, RosterMemberPersona?.OriginatorId);

        // The section is dropped when either list comes back empty. A null list does not trigger
        // this return.
        if (playerStats?.Count == 0 || allPlayerGameStats?.Count == 0)
            return [];

        foreach (var statModule in statModules)
        {
            var statsByModule = playerStats?.FirstOrDefault(x => x.StatModuleId.EqualsIgnoreCase(statModule.Id));
            var statGamesByModule =
                allPlayerGameStats?.FirstOrDefault(x => x.StatModuleId.EqualsIgnoreCase(statModule.Id));

            if (statsByModule is null || statGamesByModule is null)
                continue;

            // Games are sorted by event start so that the title column and each stats row list
            // games in the same order.
            var orderedGames = statGamesByModule.Results.OrderBy(x => x.Event?.StartDateTime).ToList();

            var playerStatsItems = GetPlayerStatsItems(statModule, statsByModule, orderedGames);
            var statTitleItems = GetStatTitleItems(subseasonId, orderedGames);

            // Height depends only on the title column, since each stats row has one entry per
            // title.
            var heightRequest = CalculateHeight(statTitleItems);

            var statCell = new PlayerStatsModuleCellModel
            {
                StatModuleTitle = $"{statModule.ShortName}" + " Stats",
                HeightRequest = heightRequest,
                PlayersNamesItems = new ObservableCollection<PlayerStatsHeaderModel>(statTitleItems),
                PlayersStatsItems = new ObservableCollection<PlayerStatsListModel>(playerStatsItems)
            };

            statsItems.Add(statCell);
        }

        return statsItems;
    }

    /// <summary>
    /// Each row is: abbreviation, season total, abbreviation, then one value per game. This lines
    /// up with GetStatTitleItems: season header, subseason label, game header, then game labels,
    /// when exactly one subseason matches.
    /// </summary>
    protected virtual List<PlayerStatsListModel> GetPlayerStatsItems(StatModules statModule, Stat statModTotalStats,
        List<Result> orderedGames)
    {
        return [.. statModTotalStats.Values.Select((value, index) =>
        {
            // Totals whose key has no matching stat type in the module become null and are
            // filtered out below.
            var statType = statModule?.StatTypes?.FirstOrDefault(x => x.Key.EqualsIgnoreCase(value.Key));
            if (statType is null)
                return null;

            var resultGameStats = new List<PlayerStatsHeaderModel>
            {
                new() { HeaderTitle = statType.Abbrev},
                new PlayerStatModel{PlayerStat = value.Value.ToString()},
                new() { HeaderTitle = statType.Abbrev}
            };

            // Per-game values are taken by the position of the total in the totals list, not by
            // key. Skipped totals still use up their index, so the following rows keep their
            // positions.
            resultGameStats.AddRange(orderedGames.Select<Result, PlayerStatModel>(game => new PlayerStatModel
            {
                PlayerStat = game
                    ?.Values
                    ?.ElementAtOrDefault(index)
                    .Value
                    ?.ToString()
            }));

            return new PlayerStatsListModel
            {
                StatsList = new ObservableCollection<PlayerStatsHeaderModel>(resultGameStats)
            };
        }).Where(item => item != null)];
    }

    protected virtual List<PlayerStatsHeaderModel> GetStatTitleItems(int subseasonId, List<Result> orderedGames)
    {
        var statTitleItems = new List<PlayerStatsHeaderModel>
        {
            new() { HeaderTitle = AppResources.SeasonStats},
        };

        // Matching runs across the subseasons of every season, but each label uses the current
        // season's name. When the subseason id is 0 there is usually no match and no label row.
        statTitleItems.AddRange(
            (TeamInfo?.Seasons ?? Enumerable.Empty<Season>())
                .SelectMany(season => season?.Subseasons ?? Enumerable.Empty<Subseason>())
                .Where(sub => sub.Id == subseasonId)
                .Select(sub => new PlayerNameModel { PlayersFirstName = $"{TeamInfo?.Seasons?.FirstOrDefault(x => x.Current)?.Name}" + " - " + $"{sub?.Name}" }));

        statTitleItems.Add(new PlayerStatsHeaderModel() { HeaderTitle = AppResources.GameStats});

        // Each game label is the start date as month/day plus the opponent's abbreviation, for
        // example "9/14 vs ABC".
        statTitleItems.AddRange((orderedGames ?? Enumerable.Empty<Result>()).Select(game => new PlayerNameModel
        {
            PlayersFirstName = $"{game?.Event?.StartDateTime:M/d}" + " vs " + $"{game?.OpponentTeam?.Abbrev}"
        }));

        return statTitleItems;
    }

    /// <summary>
    /// Starts at 28, then adds 51 for each name row and 30 for each header row. For example, two
    /// headers, one subseason label and three games give 28 + 30 + 30 + 51 + 3 × 51 = 292.
    /// </summary>
    protected virtual int CalculateHeight(List<PlayerStatsHeaderModel> statTitleItems)
    {
        var height = 28;
        foreach (var playerStatsHeaderModel in statTitleItems)
            height += playerStatsHeaderModel is PlayerNameModel ? 51 : 30;

        return height;
    }

    /// <summary>
    /// Default order is Remove, spacer, Edit. Index 2 puts Guardian between the spacer and Edit.
    /// </summary>
    protected virtual void SetTabBar()
    {
        var tabBarItems = new ObservableCollection<TabBarActionItem>
        {
            new()
            {
                ActionItemBorderColor = Colors.Red,
                ActionItemTitleColor = Colors.Red,
                ActionItemTitle = AppResources.Remove,
                ActionItemImage = ImageResourceManager.RemovePerson,
                ActionItemCommand = new Command(async () => await RemoveMemberFAB())
            },
            new() { IsEmptySpace = true },
            new()
            {
                ActionItemTitle = AppResources.Edit,
                ActionItemImage = ImageResourceManager.EditPencilBlue,
                ActionItemCommand = new Command(EditMemberProfileFAB)
            }
        };

        // Here the rostering persona's own Id is compared with its owner id, not the roster
        // member's PersonaId as in IsOwnerAccount.
        var isSelf = rosteringPersona?.Id == rosteringPersona?.OwnerPersonaId;
        if (IsActiveRosterMember && !IsStaffMember && !isSelf)
        {
            var addGuardian = new TabBarActionItem
            {
                ActionItemTitle = AppResources.Guardian,
                ActionItemImage = ImageResourceManager.Guardian,
                ActionItemCommand = new Command(AddGuardianFAB)
            };

            tabBarItems.Insert(2, addGuardian);
        }

        // The task is discarded, so callers continue before the tab bar is on screen.
        _ = MainThread.InvokeOnMainThreadAsync(() =>
        {
            TabBarItems = new TabBarActionModel(tabBarItems);
        });
    }

    /// <summary>
    /// Builds the admin-only block for a member who has not accepted. Resend is wired only when an
    /// invitation email exists; edit email is always wired.
    /// </summary>
    protected virtual List<ViewItem> GetPendingMemberViewItem(RosterPersona persona)
    {
        var viewItems = new List<ViewItem>();

        var headerCell = GetHeaderCell(AppResources.PendingMember);
        viewItems.Add(headerCell);

        var avatar = new Avatar
        {
            ImageUrl = persona?.Headshot?.ImageUrls?.Large ?? string.Empty,
            PlaceholderLetters = persona?.Name?.GetInitials() ?? string.Empty
        };

        var personaId = persona?.Id ?? string.Empty;
        var name = persona?.Name ?? string.Empty;
        var emailAddress = persona?.Invitation?.EmailAddress ?? string.Empty;

        Command onResendInviteClickCommand = null;

        // With a blank email the resend command stays null, leaving only the edit action that can
        // supply an address.
        if (!string.IsNullOrWhiteSpace(emailAddress))
            onResendInviteClickCommand = new Command(() => ResendPendingMemberInvite(personaId));

        var onEditEmailClickCommand = new Command(() => EditEmail(persona));

        var pendingListItem = new RosterPendingMemberItem
        {
            Avatar = avatar,
            PersonaId = personaId,
            PrimaryText = name,
            EmailAddress = emailAddress,
            IsActionIconVisible = false,
            OnResendInviteClickCommand = onResendInviteClickCommand,
            OnEditEmailClickCommand = onEditEmailClickCommand
        };

        viewItems.Add(pendingListItem);

        return viewItems;
    }

    /// <summary>
    /// Builds the header cell and also stores its avatar in the avatar field for later use by the
    /// edit screen. The camera icon and update command are shown only to admins.
    /// </summary>
    protected virtual ViewItem GetAvatar()
    {
        avatar = new AvatarComponentModel
        {
            ImageUrl = RosterMemberPersona?.Headshot?.ImageUrls?.Large,
            PlaceholderLetters = RosterMemberPersona?.Name?.GetInitials(),
            ShowUpdateAvatarCameraIcon = AmIAdmin,
            HeightRequest = 145,
            UpdateAvatarCommand = new Command(async () => await UpdateRosterMemberAvatarAsync())
        };

        var header = new AvatarNavigationModel
        {
            Avatar = avatar,
            SubLabel = RosterMemberPersona?.Name,
            NavigateToBackCommand = new Command(() => Navigation.NavigateBack())
        };

        return header ?? new AvatarNavigationModel();
    }

    /// <summary>
    /// Shows the local file path as the large headshot and notifies the roster list before
    /// uploading. If the upload throws, the error goes to HandleError and the local image stays on
    /// screen.
    /// </summary>
    protected virtual async Task UpdateRosterMemberAvatarAsync()
    {
        var updatedMediaResult = await MediaSelectionUtil.GetSelectedMediaFileResultAsync();
        if (updatedMediaResult is null && string.IsNullOrWhiteSpace(updatedMediaResult?.FullPath))
            return;

        var logoUrl = updatedMediaResult?.FullPath;

        var headshot = RosterMemberPersona.Headshot ?? new Services.Models.Headshot();
        headshot.ImageUrls ??= new ImageUrls();
        headshot.ImageUrls.Large = logoUrl;

        RosterMemberPersona.Headshot = headshot;

        var avatarHeader = Items?.OfType<AvatarNavigationModel>().FirstOrDefault();

        // The header is updated in place and then assigned back to its slot, which raises a
        // collection change so the bound cell refreshes.
        if (avatarHeader is not null)
        {
            avatarHeader.Avatar = avatarHeader?.Avatar ?? new AvatarComponentModel();
            avatarHeader.Avatar.ImageUrl = RosterMemberPersona?.Headshot?.ImageUrls?.Large;
            var pos = Items?.IndexOf(avatarHeader) ?? 0;
            if (pos >= 0 && pos <= Items?.Count)
                MainThread.BeginInvokeOnMainThread(() => { Items[pos] = avatarHeader; });
        }

        WeakReferenceMessenger.Default.Send(new TeamRosterUpdateItemMessage(RosterMemberPersona));

        try
        {
            _ = await MediaSelectionUtil.UpdateRosterPersonaAvatarAsync(RosterMemberPersona?.Id, updatedMediaResult);
        }
        catch (Exception ex)
        {
            HandleError(ex);
        }
    }

    /// <summary>
    /// Non-admins see a private placeholder unless the rostering persona shows contact information;
    /// a missing flag counts as hidden.
    /// </summary>
    protected virtual ViewItem GetOwnerContactCells()
    {
        var canShowUserInformation =
            AmIAdmin || (rosteringPersona?.ShowContactInformation ?? false);
        if (!canShowUserInformation)
            return new RosterContactInfoSetToPrivateViewItem();

        var ownerInfo = GetRosteringPersonaContactCellRecord();

        return GetUserContactCell(ownerInfo);
    }

    /// <summary>
    /// Uses the first listed phone number and the first profile image only.
    /// </summary>
    protected virtual ContactCellRecord GetRosteringPersonaContactCellRecord()
    {
        var userName = rosteringPersona?.OwnerFullName;
        var emailAddress = rosteringPersona?.OwnerPrimaryEmail;
        var phoneNumber =
            rosteringPersona
                ?.OwnerPhoneNumbers
                ?.FirstOrDefault()
                ?.FormattedPhoneNumber();

        var avatar = new Avatar
        {
            PlaceholderLetters = userName?.GetInitials(),
            ImageUrl = rosteringPersona?.OwnerProfileImages?.FirstOrDefault()?.Url
        };

        // Values are passed explicitly, so the record's "--" defaults do not apply. Nulls stay
        // null until GetUserContactCell replaces them.
        return new ContactCellRecord(avatar, userName, phoneNumber, emailAddress);
    }

    protected virtual ContactCellRecord GetGuardianContactCellRecord(Guardian guardian)
    {
        var userName = guardian?.FullName;
        var emailAddress = guardian?.PrimaryEmail;
        var phoneNumber =
            guardian
                ?.PhoneNumbers
                ?.FirstOrDefault()
                ?.FormattedPhoneNumber();

        var avatar = new Avatar
        {
            PlaceholderLetters = userName?.GetInitials(),
            ImageUrl = guardian?.ProfileImages?.FirstOrDefault()?.Url
        };

        return new ContactCellRecord(avatar, userName, phoneNumber, emailAddress);
    }

    /// <summary>
    /// The defaults apply only when a caller leaves those arguments out. PersonaId is never read in
    /// this class.
    /// </summary>
    protected record ContactCellRecord(
        Avatar Avatar,
        string UserName,
        string PhoneNumber = "--",
        string EmailAddress = "--",
        int PersonaId = 0);

    /// <summary>
    /// A null name or phone shows BlankDataFiller, while the email is passed through as is, even
    /// when null.
    /// </summary>
    protected virtual ViewItem GetUserContactCell(ContactCellRecord contactCellRecord)
    {
        var viewItem = new UserContactInfoModel
        {
            Avatar = contactCellRecord?.Avatar ?? new Avatar(),
            UserName = contactCellRecord?.UserName ?? AppResources.BlankDataFiller,
            PhoneNumber = contactCellRecord?.PhoneNumber ?? AppResources.BlankDataFiller,
            EmailAddress = contactCellRecord?.EmailAddress
        };

        return viewItem;
    }

    /// <summary>
    /// Initials come from the email address, since a pending guardian has no name here. Resend is
    /// shown only to the owner account or an admin.
    /// </summary>
    protected virtual ViewItem GetPendingGuardianViewItem(PendingGuardian pendingGuardian)
    {
        var emailAddress = pendingGuardian?.PrimaryEmail ?? AppResources.BlankDataFiller;
        var avatar = new Avatar { PlaceholderLetters = pendingGuardian?.PrimaryEmail?.GetInitials() };

        var action = new Command(() => ResendGuardianInvite(pendingGuardian?.PersonaListenerId?.ToString()));

        var viewItem = new UserInvitationPendingModel
        {
            Avatar = avatar,
            EmailAddress = emailAddress,
            ShowResendAction = IsAccountOwnerOrAdmin,
            IsActionIconVisible = false,
            ResendInviteCommand = action
        };

        return viewItem;
    }

    /// <summary>
    /// Reuses the pending-invite cell, putting the guardian's name in the email slot and a private
    /// notice as subtext, without a resend action.
    /// </summary>
    protected virtual ViewItem GetGuardianContactSetToPrivateViewItem(Guardian guardian)
    {
        if (guardian is null)
            return new ViewItem();

        var userName = guardian?.FullName ?? string.Empty;
        var avatar = new Avatar { PlaceholderLetters = userName?.GetInitials() ?? string.Empty };

        var viewItem = new UserInvitationPendingModel
        {
            Avatar = avatar,
            EmailAddress = userName,
            SubText = AppResources.ContactInfoSetToPrivate,
            ShowResendAction = false
        };

        return viewItem;
    }

    /// <summary>
    /// Active guardians are listed first. Pending guardians are added only for the owner account or
    /// an admin.
    /// </summary>
    protected virtual List<ViewItem> GetGuardiansCells()
    {
        var viewItems = new List<ViewItem>();

        var activeGuardians = GetActiveGuardians() ?? [];

        viewItems.AddRange(activeGuardians);

        if (IsAccountOwnerOrAdmin)
        {
            var pendingGuardians = GetPendingGuardians();
            viewItems.AddRange(pendingGuardians);
        }

        return viewItems;
    }

    protected virtual List<ViewItem> GetActiveGuardians()
    {
        var viewItems = new List<ViewItem>();

        var guardians = rosteringPersona?.Guardians;

        if (guardians is null || guardians.Count == 0)
            return [];

        // Public guardians are listed before private ones, whatever the original order.
        var publicGuardians = GetPublicGuardians(guardians) ?? [];
        var privateGuardians = GetPrivateGuardians(guardians) ?? [];

        viewItems.AddRange(publicGuardians);
        viewItems.AddRange(privateGuardians);

        return viewItems;
    }

    protected virtual List<ViewItem> GetPublicGuardians(IList<Guardian> guardians)
    {
        // Only guardians whose flag is true pass. Together with GetPrivateGuardians, which needs
        // false, a guardian with a null flag appears in neither list.
        var publicGuardians = guardians?
            .Where(x => x.ShowContactInformation ?? false)
            .ToList();

        if (publicGuardians is null && publicGuardians?.Count == 0)
            return [];

        return publicGuardians?
            .Select(GetGuardianContactCellRecord)
            .Select(GetUserContactCell)
            .ToList() ?? [];
    }

    protected virtual List<ViewItem> GetPrivateGuardians(IList<Guardian> guardians)
    {
        var privateGuardians = guardians?
            .Where(x => x.ShowContactInformation is false)
            .Select(GetGuardianContactSetToPrivateViewItem)
            .ToList();

        if (privateGuardians is null && privateGuardians?.Count == 0)
            return [];

        return privateGuardians ?? [];
    }

    protected virtual List<ViewItem> GetPendingGuardians()
    {
        var pendingGuardians = rosteringPersona?.PendingGuardians;

        if (pendingGuardians is null && pendingGuardians is not null && pendingGuardians.Count == 0)
            return [];

        return pendingGuardians?
            .Select(GetPendingGuardianViewItem)
            .ToList() ?? [];
    }

    /// <summary>
    /// Runs under the loading indicator and shows a success or failure alert based on the boolean
    /// result.
    /// </summary>
    protected virtual void ResendGuardianInvite(string memberId) => ExecuteTaskWithLoading(async () =>
    {
        var result = await PersonaProvider.PersonaListeneeInviteResendInviteByIdAsync(memberId);

        Alerts.DisplayAlert(result ? AppResources.InviteSentSuccesfully : AppResources.SomethingWentWrong);
    });

    /// <summary>
    /// The profile header is added only when there is at least one cell. This way a staff member
    /// with no extended attributes gets no profile section.
    /// </summary>
    protected virtual List<ViewItem> AddProfileInfoCells()
    {
        var profileCells = IsStaffMember ? GetStaffProfileInfo() : GetPlayerProfileInfo();

        if (profileCells.Count > 0)
        {
            var header = GetHeaderCell(AppResources.ProfileInformation) ?? new ViewItem();
            profileCells.Insert(0, header);
        }

        return profileCells ?? [];
    }

    protected virtual List<ViewItem> GetPlayerProfileInfo()
    {
        var profileCells = new List<ViewItem>();

        var jerseyNumber = RosterMemberPersona?.JerseyNumber;
        // Players always get both rows; blank values are replaced by BlankDataFiller.
        var unwrappedJerseyNumber = !string.IsNullOrWhiteSpace(jerseyNumber) ? jerseyNumber : AppResources.BlankDataFiller;
        profileCells.Add(GetInfoCell(AppResources.JerseyNumber, unwrappedJerseyNumber));

        var positions = RosterMemberPersona?.Positions?.ToList();
        // Positions are joined by the SequentialCommas extension; an empty or missing list shows
        // BlankDataFiller.
        var stringPositions = positions?.Count == 0 || positions is null
            ? AppResources.BlankDataFiller
            : positions.SequentialCommas();
        profileCells.Add(GetInfoCell(AppResources.Position, stringPositions));

        return profileCells;
    }

    protected virtual List<ViewItem> GetStaffProfileInfo()
    {
        var extendedAttributes = RosterMemberPersona?.ExtendedAttributes;

        // Staff with no extended attributes get no profile cells at all, including no jersey
        // number.
        if (extendedAttributes is null || extendedAttributes.Count == 0)
            return [];

        var profileItems = new List<ViewItem>();

        // Skips blank values, so a staff member's empty jersey number or positions produce no row.
        // The staff role row further down always appears.
        void AddProfileItem(string key, string value)
        {
            if (!string.IsNullOrWhiteSpace(value))
                profileItems.Add(GetInfoCell(key, value));
        }

        var jerseyNumber = RosterMemberPersona?.JerseyNumber ?? AppResources.BlankDataFiller;
        AddProfileItem(AppResources.JerseyNumber, jerseyNumber);

        // Attribute keys are matched in any letter case; the first match wins.
        var positions = extendedAttributes?
            .FirstOrDefault(x => x?.Key.EqualsIgnoreCase("positions") ?? false)?.Value;
        AddProfileItem(AppResources.Position, positions);

        var title = extendedAttributes?
            .FirstOrDefault(x => x?.Key.EqualsIgnoreCase("title") ?? false)?.Value;
        var unwrappedTitle = !string.IsNullOrWhiteSpace(title) ? title : AppResources.BlankDataFiller;
        profileItems.Add(GetInfoCell(AppResources.StaffRole, unwrappedTitle));

        return profileItems;
    }

    protected virtual ViewItem GetInfoCell(string title, string info)
    {
        var infoCell = new InformationCellModel
        {
            Title = title,
            Information = info
        };

        return infoCell;
    }

    protected virtual List<ViewItem> GetTeamMangerToggle()
    {
        var viewItems = new List<ViewItem>();

        var headerCell = GetHeaderCell("") ?? new ViewItem();
        viewItems.Add(headerCell);

        // The toggle starts on when the member's team permission is "admin" in any letter case.
        var hasTeamManagerPersmission = RosterMemberPersona?.TeamPermission.EqualsIgnoreCase("admin") ?? false;

        var teamManagerCell = new TeamManagerToggleViewItem
        {
            Title = AppResources.TeamManager,
            Active = hasTeamManagerPersmission,
            ValueChangedAction = TeamMangerToggled
        };

        viewItems.Add(teamManagerCell);

        return viewItems;
    }

    protected virtual ViewItem GetHeaderCell(string title = "") =>
        new HeaderCellModel { PrimaryText = title };

    /// <summary>
    /// Sends an invite reminder for the given roster persona id, then alerts success or failure.
    /// </summary>
    protected virtual void ResendPendingMemberInvite(string memberId) => ExecuteTaskWithLoading(async () =>
    {
        var result = await RosterService.RosterInviteRemindByIdAsync(memberId);

        Alerts.DisplayAlert(result ? AppResources.InviteSentSuccesfully : AppResources.SomethingWentWrong);
    });

    /// <summary>
    /// Prompts for an address. Blank or cancelled input does nothing, and an invalid address shows
    /// an alert. A valid one is sent to RosterService through the add or update call. On success,
    /// the matching pending cell is replaced (add) or edited in place (update). In both outcomes
    /// the team's first roster is then reloaded with a forced refresh.
    /// </summary>
    protected virtual async void EditEmail(RosterPersona persona, bool isAddingEmail = false)
    {
        var promptTitle = string.Format(AppResourceManager["EditPersonsEmailAddress"].ToString(), persona?.FirstName);
        var promptMessage = AppResources.EnterANewEmailAddressAndResendTeamInvite;
        if (isAddingEmail)
        {
            promptTitle = string.Format(AppResourceManager["AddPersonsEmailAddress"].ToString(), persona?.FirstName);
            promptMessage = AppResources.EnterAnEmailAddressAndSendTeamInvite;
        }
        var result = await Shell.Current.DisplayPromptAsync(promptTitle,
            promptMessage,
            AppResources.SendInvite,
            AppResources.Cancel,
            AppResources.EmailEntryLabel
        );

        if (!string.IsNullOrWhiteSpace(result))
        {
            if (result.IsValidEmailAddress())
            {
                var editSuccess = false;
                var editInviteResponse = new RosterInviteRemindResponse
                {
                    EmailAddress = result
                };

                // The cell is looked up before the service call, so it is located by persona id
                // even if the address changes.
                var viewItemToRemove = Items?
                    .OfType<RosterPendingMemberItem>()
                    .FirstOrDefault(x => x.PersonaId == persona.Id);

                if (isAddingEmail)
                {
                    editSuccess = await RosterService.AddRosteredPersonaEmailAddressAsync(persona?.Id,
                        editInviteResponse);
                }
                else
                {
                    editSuccess = await RosterService.UpdateRosteredPersonaEmailAddressAsync(persona?.Id,
                        editInviteResponse);
                }

                if (editSuccess && viewItemToRemove is not null)
                {
                    var indexToReplace = Items.IndexOf(viewItemToRemove);

                    if (isAddingEmail)
                    {
                        Items.RemoveAt(indexToReplace);
                        // The new cell has no PrimaryText, so the member's name is not shown on
                        // it.
                        Items.Insert(indexToReplace, new RosterPendingMemberItem
                        {
                            Avatar = new Avatar
                            {
                                ImageUrl = persona?.Headshot?.ImageUrls?.Large,
                                PlaceholderLetters = persona?.Name?.GetInitials(),
                            },
                            PersonaId = persona.Id,
                            EmailAddress = result,
                            OnResendInviteClickCommand = new Command(() => ResendPendingMemberInvite(persona?.Id)),
                            OnEditEmailClickCommand = new Command(() => EditEmail(persona))
                        });
                    }
                    else
                    {
                        var viewItemToUpdate = (RosterPendingMemberItem)(object)viewItemToRemove;
                        viewItemToUpdate.EmailAddress = result;
                        // Assigning the same item back to its index raises a replace event so the
                        // bound view picks up the new email.
                        Items[indexToReplace] = viewItemToRemove;
                    }
                }

                await RosterService.GetTeamRosterByIdAsync(Team?.Rosters?.FirstOrDefault()?.Id, true);
                viewItemToRemove = null;
            }
            else
                Alerts.DisplayAlert(AppResources.InvalidEmailAddress);
        }
    }

     /// <summary>
     /// Sends a persona carrying only the new permission ("admin" or empty) and replaces
     /// RosterMemberPersona with the service response. A force-update message then refreshes roster
     /// lists elsewhere.
     /// </summary>
     protected virtual void TeamMangerToggled(bool isAdmin) => ExecuteTaskWithLoading(async () =>
     {
         var model = new RosterPersona { TeamPermission = isAdmin ? "admin" : string.Empty };
         var result = await RosterService.UpdateRosteringPersonaByIdAsync(RosterMemberPersona.Id, model);
         RosterMemberPersona = result;
         WeakReferenceMessenger.Default.Send(new TeamRosterForceUpdateMessage(true));
     });

    /// <summary>
    /// Opens the shared create-or-edit screen in edit mode with the current team, avatar model,
    /// persona and staff flag.
    /// </summary>
    [RelayCommand]
    protected virtual void EditMemberProfileFAB() => Navigation.NavigateTo(Routes.Instance.CreateOrEditMemberRoute,
        RosterMemberCreateQueryProperty.Create(Team, TeamInfo, avatar, RosterMemberPersona, IsStaffMember,
            IsEditMode: true, RosterId), true);

    [RelayCommand]
    protected virtual async Task RemoveMemberFAB()
    {
        // Nothing happens unless the user confirms the removal prompt.
        var removePlayer = await Alerts.DisplayActionAlertAsync(AppResources.RemoveMember,
            AppResources.RemoveMemberMessage, AppResources.Remove);

        if (removePlayer)
        {
            ExecuteTaskWithLoading(async () =>
            {
                var deleted = await RosterService.DeleteRosteredPersonaByIdAsync(RosterMemberPersona?.Id);
                if (!deleted)
                {
                    Alerts.DisplayAlert(AppResources.SomethingWentWrong);
                    return;
                }
                // On success the first roster is reloaded with a forced refresh before the delete
                // message is sent and the page closes, so the list shown after going back reflects
                // the removal.
                _ = await RosterService.GetTeamRosterByIdAsync(Team?.Rosters?.FirstOrDefault()?.Id, true);
                WeakReferenceMessenger.Default.Send(new TeamRosterDeleteItemMessage(RosterMemberPersona));
                Navigation.NavigateBack();
            });
        }
    }

    [RelayCommand]
    protected virtual void AddGuardianFAB() =>
        Navigation.NavigateTo(Routes.Instance.AddGuardian, AddAGuardianQueryProperty.Create(null, null, RosterMemberPersona), true);

    /// <summary>
    /// Ignores empty messages. Otherwise it asks roster lists to refresh, swaps in the updated
    /// persona and reloads this page, all on the main thread.
    /// </summary>
    public virtual void Receive(RosterMemberUpdateItemMessage updateMessage)
    {
        if (updateMessage?.Value is not null)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                WeakReferenceMessenger.Default.Send(new TeamRosterForceUpdateMessage(true));
                RosterMemberPersona = updateMessage?.Value;
                ReloadPage();
            });
        }
    }

    /// <summary>
    /// Reloads with the current persona, on the main thread.
    /// </summary>
    public virtual void Receive(ForceUpdateRosterMemberDetailsItemMessage updateMessage)
    {
        MainThread.BeginInvokeOnMainThread(() =>
        {
            ReloadPage();
        });
    }
}
