/*
 * Drives the team details page: it takes a team from navigation, decides whether to show it as
 * public or private, and for a public team builds the ordered view items bound through Items.
 * Those items are a fan banner, the next event card, empty roster and schedule prompts, and menu
 * tiles grouped into rows. LoadPageAsync runs in two phases. The roster and schedule checks must
 * finish first, because the tile builder reads EmptyRosterItem and EmptyScheduleItem. The banner,
 * tiles, creator check, team info and next event then run concurrently and all write into one
 * shared list. After load, attendee responses, favorite toggling, logo changes and
 * EventChangedMessage notifications patch Items and the bottom tab bar in place.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Storage;
using LanvaNix.Common;
using LanvaNix.ExtensionMethods;
using LanvaNix.Features.Roster;
using LanvaNix.Features.Schedules.Model;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.AppLinks;
using LanvaNix.Services.Authentication;
using LanvaNix.Services.Chat;
using LanvaNix.Services.Model;
using LanvaNix.Services.Models;
using LanvaNix._Common;
using LanvaNix._Common.Cells.Models;
using LanvaNix._Common.Components;
using LanvaNix._Common.Utils;

namespace LanvaNix.Features;

[QueryProperty("Team", "TSTeam")]
public partial class TeamDetailsViewModel : BaseViewModel, IRecipient<EventChangedMessage>
{
    /// <summary>
    /// The list the page renders. LoadPageAsync replaces it as a whole. Later updates only swap
    /// single slots on the main thread, by index.
    /// </summary>
    [ObservableProperty] ObservableCollection<ViewItem> items;
    [ObservableProperty] AvatarComponentModel avatarImage;
    [ObservableProperty] string teamName;
    [ObservableProperty] string teamDescription;
    [ObservableProperty] bool isFavoriteTeam;
    [ObservableProperty] bool isTeamCreator;
    [ObservableProperty] bool isFanPopUpVisible;
    [ObservableProperty] bool isFavoriteTeamPopUpVisible;
    [ObservableProperty] bool isTeamPublic;
    [ObservableProperty] bool isTeamPrivate;
    [ObservableProperty] TabBarActionModel tabBarItems;
    /// <summary>
    /// Filled at load from the next event card's attendees, so it stays empty when the team has no
    /// upcoming event.
    /// </summary>
    [ObservableProperty] ObservableCollection<EventAttendeeItem> eventAttendees;

    /// <summary>
    /// The header, subheader and height of the attendee bottom view. ShowAttendeeBottomView
    /// overwrites the subheader and height for the tapped event.
    /// </summary>
    [ObservableProperty] string attendeesViewHeader;
    [ObservableProperty] string attendeesViewSubheader;
    [ObservableProperty] double attendeesViewHeight;

    /// <summary>
    /// Filled from the "TSTeam" query parameter. Nearly every method reads it, and a new value
    /// after load triggers a reload through OnTeamChanged.
    /// </summary>
    [ObservableProperty] TSTeam team;
    public TeamDetailsPage ViewManager { get; internal set; }
    /// <summary>
    /// Set by SetTeamInfoAsync only when the team carries an ngin_team_id extended attribute.
    /// Otherwise it stays null. The roster, standings, messages, news and stats tiles and the
    /// add-member flow all pass it along as it is.
    /// </summary>
    protected LanvaNix.Services.Models.TeamInfo teamInfo;
    /// <summary>
    /// The current user's persona. It is loaded in the private branch of LoadPageAsync or by
    /// SetIfCurrentUserIsTeamCreatorAsync. RequestTeamAccess reads its name and primary email and
    /// has fallbacks when it is null.
    /// </summary>
    protected Persona userPersona;

    protected TeamService TeamService { get; }
    protected CalendarService CalendarService { get; }
    protected AuthenticationService AuthenticationService { get; }
    protected RosterService RosterService { get; }
    protected SECalendarRefitProviderServices CalendarProvider { get; }
    protected TeamChannelUnreadService TeamUnreadService { get; }

    /// <summary>
    /// Non-null only when the user can manage the roster and it has no players or staff. It both
    /// adds a prompt tile and hides the Roster and Chat menu tiles.
    /// </summary>
    protected EmptyTeamDetailOption EmptyRosterItem { get; set; }
    /// <summary>
    /// Non-null only when the user can create events and the team has no events at all. It adds a
    /// prompt tile and hides the Schedule menu tile.
    /// </summary>
    protected EmptyTeamDetailOption EmptyScheduleItem { get; set; }
    /// <summary>
    /// The card for the team's next upcoming event, or null. UpdateCalendarItem rebuilds it and
    /// looks for it in Items by reference.
    /// </summary>
    protected BaseCalendarEventItem NextEventItem { get; set; }
    /// <summary>
    /// Mirrors Team.IsAdmin, which LoadPageAsync writes at its start. It reads false when Team is
    /// null.
    /// </summary>
    protected bool IsTeamAdmin => Team?.IsAdmin ?? false;
    /// <summary>
    /// Kept as a reference so the favorite handlers can find the star tile in the tab bar and swap
    /// its image.
    /// </summary>
    protected TabBarActionItem tabBarFavoriteItem;
    /// <summary>
    /// Created on first read and then reused for the life of the view model.
    /// </summary>
    public ICommand NavigateToBackCommand => navigateToBackCommand ?? (navigateToBackCommand = new Command(() => Navigation.NavigateBack()));
    Command navigateToBackCommand;

    public TeamDetailsViewModel(TeamService teamService,
                                RosterService rosterService,
                                CalendarService calendarService,
                                SECalendarRefitProviderServices calendarProvider,
                                AuthenticationService authenticationService,
                                TeamChannelUnreadService teamUnreadService)
    {
        // Every service is required. A null argument throws at construction rather than on first
        // use.
        TeamService = teamService ?? throw new ArgumentNullException(nameof(teamService));
        CalendarService = calendarService ?? throw new ArgumentNullException(nameof(calendarService));
        AuthenticationService = authenticationService ?? throw new ArgumentNullException(nameof(authenticationService));
        CalendarProvider = calendarProvider ?? throw new ArgumentNullException(nameof(calendarProvider));
        RosterService = rosterService ?? throw new ArgumentNullException(nameof(rosterService));
        TeamUnreadService = teamUnreadService ?? throw new ArgumentNullException(nameof(teamUnreadService));

        EventAttendees = new ObservableCollection<EventAttendeeItem>();
        AttendeesViewHeader = AppResources.Areyougoing;
        AttendeesViewSubheader = string.Empty;
        // The starting height before any event's attendee count has been applied.
        AttendeesViewHeight = 120;

        // Registers for event change notifications, which Receive handles. The weak messenger does
        // not keep this view model alive through the registration.
        WeakReferenceMessenger.Default.Register<EventChangedMessage>(this);
    }

    #region Page Load Methods

    /// <summary>
    /// Loads the page. It resolves admin rights and visibility first, then builds the header
    /// avatar. The team's list content is built only for public teams. A private team only loads
    /// the user's persona, which the access request message needs.
    /// </summary>
    protected override async Task LoadPageAsync(PageLoadArgs loadArgs)
    {
        // Checks if user is an admin for the team
        Team.IsAdmin = await Team?.IsTeamAdminAsync();

        // Sets if team is private or public
        SetTeamDisplayStatus();

        // Sets Team Logo and action commands
        AvatarImage = new AvatarComponentModel
        {
            ImageUrl = Team?.GetTeamImage(),
            HeightRequest = 96,
            PlaceholderLetters = Team?.GetTeamImage() is null ? Team?.Name?.GetInitials() : null,
            BackgroundColor = Team?.GetAvatarColor(),
            HasShadow = false,
            ShowUpdateAvatarCameraIcon = IsTeamAdmin,
            UpdateAvatarCommand = new Command(async () => await UpdateTeamLogoAsync())
        };

        // Both pop-ups are reset to hidden here because their ShowHide methods toggle. A stale
        // true would be flipped to false when the load asks to show them.
        IsFanPopUpVisible = false;
        IsFavoriteTeamPopUpVisible = false;

        TeamName = Team?.Name;
        TeamDescription = Team?.ProgramSecondaryText;

        // If team is public
        if (IsTeamPublic)
        {
            // The shared list that the phase-two tasks append to. Its order decides the on-screen
            // order.
            List<ViewItem> viewItems = new();

            // Phase one. These fill EmptyRosterItem and EmptyScheduleItem, which SetMenuItemsAsync
            // reads to add prompts and drop tiles. Running them inside phase two would race with
            // it.
            await Task.WhenAll(new[]
            {
                VerifyRosterAsync(),
                VerifyScheduleAsync(),
            });

            // Phase two. SetFanViewingPopUpAsync is started before SetMenuItemsAsync and adds the
            // banner before its first await, while SetMenuItemsAsync appends only after awaiting.
            // So a banner, when present, always sits at index 0, ahead of the prompts and tiles.
            await Task.WhenAll(new[]
            {
                SetFavoriteTeamPopUpViewAsync(),
                SetFanViewingPopUpAsync(viewItems),
                SetMenuItemsAsync(viewItems),
                SetIfCurrentUserIsTeamCreatorAsync(),
                SetTeamInfoAsync(),
                GetNextEventAsync(),
            });

            // A team with no upcoming event gets no event card, and EventAttendees keeps its empty
            // collection.
            if (NextEventItem is not null)
            {
                // The event card goes right after the fan banner when there is one, and otherwise
                // first. For example, with items [banner, roster prompt, tiles] it becomes
                // [banner, event, roster prompt, tiles].
                if (viewItems.FirstOrDefault() is FanViewingBannerItem banner)
                    viewItems.Insert(1, NextEventItem);
                else
                    viewItems.Insert(0, NextEventItem);

                EventAttendees = new ObservableCollection<EventAttendeeItem>(NextEventItem.Attendees);
            }

            // Recomputed after phase two because IsTeamCreator is only known once
            // SetIfCurrentUserIsTeamCreatorAsync has finished. The avatar was first built with the
            // admin flag alone.
            AvatarImage.ShowUpdateAvatarCameraIcon = IsTeamAdmin || IsTeamCreator;
            // Called after the creator check because the Edit tab button depends on IsTeamCreator.
            SetBottomTabBar();

            // Populates Items on the screen
            Items = new ObservableCollection<ViewItem>(viewItems);
            viewItems = null;
        }
        else
        {
            // The request to join a private team names the user
            userPersona = await AuthenticationService.GetUserSelfPersonaAsync();
        }
    }

    // A team handed back to the hub once it shows (the edit page's save) is shown in its place
    partial void OnTeamChanged(TSTeam value)
    {
        // Only a change after the page has loaded triggers a reload. LoadPageAsync reads Team
        // itself for the first display.
        if (PageWasLoaded)
            ReloadPage();
    }

    #endregion

    #region Roster and Schedule Methods

    // Verifies if an user is an admin or if there are any players/staff on the roster
    protected virtual async Task VerifyRosterAsync()
    {
        // Any exception ends with no roster prompt, so a user without roster access sees nothing
        // roster-related.
        try
        {
            // Uses the cached admin flag when it is already true and otherwise asks the team
            // again. A non-admin never gets the empty-roster prompt.
            bool isTeamAdmin = IsTeamAdmin
                ? IsTeamAdmin
                : await (Team?.IsTeamAdminAsync());
            
            if (isTeamAdmin is false)
            {
                EmptyRosterItem = null;
                return;
            }
            
            // Get team roster
            var roster = await RosterService.GetTeamRosterByIdAsync(Team?.Rosters?.FirstOrDefault()?.Id);
            // The prompt is dropped only when the first roster has at least one persona. A null
            // roster or null persona list counts as empty and shows the prompt.
            if (roster?.RosterPersonas?.Count > 0)
            {
                EmptyRosterItem = null;
            }
            else
            {
                // Tapping the prompt runs AddPlayerAndStaff, which adds to the team's first
                // roster.
                EmptyRosterItem = new()
                {
                    ImageSource = FileImageSource.FromFile(ImageResourceManager.TeamRoster),
                    Title = AppResourceManager["Roster"].ToString(),
                    Description = AppResourceManager["EmptyRosterDescription"].ToString(),
                    ActionText = AppResourceManager["AddPlayersandStaff"].ToString(),
                    Action = AddPlayerAndStaff,
                };
            }
        }
        catch
        {
            // No Access to roster should not be an error or show anything to the fans viewing the app
            EmptyRosterItem = null;
            return;
        }
    }

    // Verifies if an user is an admin or if there is any upcoming events
    protected virtual async Task VerifyScheduleAsync()
    {
        try
        {
            // The schedule prompt is tied to event-editing rights, not to IsTeamAdmin as in the
            // roster check.
            bool isTeamAdmin = await Team?.CanCreateAndEditEventOrGameAsync();

            if (isTeamAdmin is false)
            {
                EmptyScheduleItem = null;
                return;
            }

            // The first query asks for upcoming events (past: false) with a page size of 1. Only
            // whether at least one result comes back matters.
            var scheduledEventsResponse = await CalendarProvider.GetTeamCalendarEventsAsync(
                                                                    teamId: Team?.Id,
                                                                    startRange: null,
                                                                    endRange: DateTime.UtcNow,
                                                                    start: null,
                                                                    past: false,
                                                                    showHiddenItems: false,
                                                                    postGameReportCompleted: true,
                                                                    page: 1,
                                                                    pageSize: 1,
                                                                    sequence: 1,
                                                                    version: 1);

            if (scheduledEventsResponse?.Result?.Count > 0)
            {
                EmptyScheduleItem = null;
                return;
            }
            else
            {
                // When nothing is upcoming, the same query is repeated for past events. The team
                // counts as having a schedule if either query returns a result.
                var nonScoredEventsResponse = await CalendarProvider.GetTeamCalendarEventsAsync(
                                                                        teamId: Team?.Id,
                                                                        startRange: null,
                                                                        endRange: DateTime.UtcNow,
                                                                        start: null,
                                                                        past: true,
                                                                        showHiddenItems: false,
                                                                        postGameReportCompleted: true,
                                                                        page: 1,
                                                                        pageSize: 1,
                                                                        sequence: 1,
                                                                        version: 1);

                if (nonScoredEventsResponse?.Result?.Count > 0)
                {
                    EmptyScheduleItem = null;
                    return;
                }

                // Reached only when both the upcoming and past queries come back empty.
                EmptyScheduleItem = BuildEmptyViewScheduleItem();
            }
        }
        catch
        {
            // A failed calendar call shows no prompt, matching the roster check.
            EmptyScheduleItem = null;
            return;
        }
    }

    /// <summary>
    /// Builds the empty-schedule prompt. Its action opens the add event or game choice.
    /// </summary>
    private EmptyTeamDetailOption BuildEmptyViewScheduleItem()
    {
        return new EmptyTeamDetailOption
        {
            ImageSource = FileImageSource.FromFile(ImageResourceManager.Calendar),
            Title = AppResourceManager["Schedule"].ToString(),
            Description = AppResourceManager["EmptyScheduleDescription"].ToString(),
            ActionText = AppResourceManager["ScheduleGamesandEvents"].ToString(),
            Action = AddGameOrEvent,
        };
    }

    #endregion

    #region TeamDetailsPage Set-Up Methods

    protected virtual void SetTeamDisplayStatus()
    {
        // A team is private only when its display status is "Private" (any case) and the user
        // holds zero team roles. For example, status "private" with roles [] makes it private, and
        // status "private" with roles ["fan"] shows it as public. A null role list compares as not
        // equal to 0, so that team is public.
        bool setDisplayStatus = Team?.DisplayStatus?.EqualsIgnoreCase("Private") ?? false;
        bool teamHasNoRosters = Team?.UserTeamRoles?.Count == 0;
        IsTeamPrivate = teamHasNoRosters && setDisplayStatus;
        IsTeamPublic = !IsTeamPrivate;
        // The favorite flag drives the star icon, the banner and pop-up rules, and which branch
        // UpdateTeamFavoriteStatus takes.
        IsFavoriteTeam = Team?.IsFavorite() ?? false;
    }

    /// <summary>
    /// Offers the favorite pop-up only to users who have not favorited the team, and only when
    /// TeamService says it is time. It relies on the pop-up having been reset to hidden.
    /// </summary>
    protected virtual async Task SetFavoriteTeamPopUpViewAsync()
    {
        if (!IsFavoriteTeam && await TeamService.IsTimeToShowFavoriteTeamPopUpAsync(Team?.Id, false))
            ShowHideFavoriteTeamPopUp();
    }

    protected virtual async Task SetFanViewingPopUpAsync(List<ViewItem> viewItems)
    {
        // The fan banner appears for every non-favorite team, and for a favorited team only when
        // the user's role there is fan. For example, a favorited team where the user is rostered
        // but not a fan gets no banner.
        if (IsFavoriteTeam)
        {
            if (Team?.IsFan() is true)
            {
                viewItems.Add(new FanViewingBannerItem
                {
                    Title = AppResources.FanTileTitle,
                });

                // The fan pop-up is only offered to users who are already fans, and only when
                // TeamService says it is time.
                if (await TeamService.IsTimeToShowFanPopUpAsync(Team?.Id, false))
                    ShowHideFanPopUp();
            }
        }
        else
        {
            viewItems.Add(new FanViewingBannerItem
            {
                Title = AppResources.FanTileTitle,
            });
        }
    }

    protected virtual async Task UpdateTeamLogoAsync()
    {
        // A cancelled picker returns no FileResult, and nothing changes.
        if (await MediaSelectionUtil.GetSelectedMediaFileResultAsync(false) is FileResult result)
        {
            var fullPath = result.FullPath;
            // Creates the logo and its ImageUrls when the team has none, so the large-square URL
            // can always be written.
            var teamLogo = Team?.Logo ?? new();
            teamLogo.ImageUrls ??= new();
            teamLogo.ImageUrls.LargeSquare = fullPath;

            // Set the logo with the fullPath to a local file to show the user the new logo
            Team.Logo = teamLogo;
            // The local file path is shown at once, before the upload finishes.
            AvatarImage.ImageUrl = fullPath;

            // Send out the message for team list page to update the team logo
            WeakReferenceMessenger.Default.Send(new TeamListUpdateItemMessage(Team));

            try
            {
                // The upload runs after the UI has already switched to the local image. A failure
                // is only passed to HandleError, and the local image stays in place.
                _ = await MediaSelectionUtil.UpdateTeamAvatarAsync(Team?.Id, result);
            }
            catch (Exception ex)
            {
                HandleError(ex);
            }
        }
    }

    protected virtual void SetBottomTabBar()
    {
        // The tab bar is built only once. Later reloads keep the existing bar, including its Edit
        // button state.
        if (TabBarItems is null)
        {
            tabBarFavoriteItem = new()
            {
                ActionItemImage = IsFavoriteTeam ? ImageResourceManager.StarFillBlue : ImageResourceManager.StarOutlineBlue,
                ActionItemCommand = new Command(UpdateTeamFavoriteStatus),
            };

            // The default layout is share, spacer, favorite star. The star starts filled or
            // outlined according to IsFavoriteTeam.
            var tabBarItems = new List<TabBarActionItem>()
            {
                new TabBarActionItem
                {
                    ActionItemImage = ImageResourceManager.ShareBlue,
                    ActionItemCommand = new Command(ShareTeam),
                },
                new TabBarActionItem
                {
                    IsEmptySpace = true,
                },
                tabBarFavoriteItem,
            };

            if (IsTeamCreator)
            {
                // For the team creator the middle spacer is removed and a spacer plus Edit are
                // appended, giving share, star, spacer, Edit.
                tabBarItems.RemoveAt(1);
                tabBarItems.Add(new TabBarActionItem
                {
                    IsEmptySpace = true,
                });
                tabBarItems.Add(new TabBarActionItem
                {
                    ActionItemTitle = AppResources.Edit,
                    ActionItemImage = ImageResourceManager.EditPencilBlue,
                    ActionItemCommand = new Command(NavigateToTeamEdit),
                });
            }

            // The assignment is dispatched to the main thread and not awaited, so the bar may
            // appear after SetBottomTabBar returns.
            MainThread.InvokeOnMainThreadAsync(() =>
            {
                TabBarItems = new(new(tabBarItems));
            });
        }
    }

    protected virtual async Task SetMenuItemsAsync(List<ViewItem> viewItems)
    {
        // Raw items come back filtered and sorted, and are then turned into tiles. Tiles for
        // sections the empty prompts replace are dropped at that point.
        var menuItemsRaw = await GetAndSortApiMenuItemsAsync();
        var menuItems = GetTeamDetailPageMenuItems(menuItemsRaw);
        var chatMenuItem = menuItems?.FirstOrDefault(x => x.Type == MenuItemsEnum.Chat);

        if (chatMenuItem is not null)
        {
            // Only a Chat tile gets an unread check. It shows a dot when the team channel has at
            // least one unread message.
            var unreadCount = await TeamUnreadService.GetUnreadCountInChannelAsync(Team?.Id);
            chatMenuItem.ShowDotIndicator = unreadCount > 0;
        }

        // Appends the prompts and tile rows to the shared list after any banner already added.
        SizeAndAddMenuTiles(menuItems, viewItems);
    }

    protected virtual async Task GetNextEventAsync()
    {
        // When there is no upcoming event, BuildCalendarEventItem returns null, which leaves
        // NextEventItem null.
        var nextEvent = await CalendarService.GetNextUpcomingEventAsync(Team?.Id);
        NextEventItem = BuildCalendarEventItem(nextEvent);
    }

    #endregion

    #region UpcomingEvent Set-Up Methods

    /// <summary>
    /// Opens a choice between adding an event and adding a game. The chosen create page is given
    /// this team and the current time as the selected date.
    /// </summary>
    protected virtual void AddGameOrEvent(ViewItem obj)
    {
        // The dialog is awaited inside Task.Run, so the tap handler returns at once.
        Task.Run(async () =>
        {
            var action = await Alerts.DisplayActionSheetAsync(
                                            Team?.Name,
                                            AppResources.Cancel,
                                            null,
                                            new string[]
                                            {
                                                AppResources.AddEvent,
                                                AppResources.AddGame
                                            });

            // Cancel, or closing the sheet, matches neither string, and no navigation happens.
            bool isEvent = action == AppResources.AddEvent;
            bool isGame = action == AppResources.AddGame;

            if (isEvent)
            {
                // Navigate to create event page
                Navigation.NavigateTo(Common.Routes.Instance.CreateOrEditEventRoute, ManageEventQueryProperty.Create(team: Team, SelectedDate: DateTime.Now));
            }
            else if (isGame)
            {
                // Navigate to create game page
                Navigation.NavigateTo(Common.Routes.Instance.CreateOrEditGameRoute, ManageEventQueryProperty.Create(team: Team, SelectedDate: DateTime.Now));
            }
        });
    }

    /// <summary>
    /// Asks whether to add a player or staff. It then opens the member page for the team's first
    /// roster, passing teamInfo, which may be null.
    /// </summary>
    protected virtual void AddPlayerAndStaff(ViewItem obj)
    {
        Task.Run(async () =>
        {
            List<String> options = new List<String>()
            {
                AppResources.Player,
                AppResources.Staff,
            };
            var action = await Alerts.DisplayActionSheetAsync(null, null, null, options.ToArray());

            // A null or Cancel result does nothing. isStaff is true only when the chosen text
            // equals the Staff label (ignoring case).
            if(action is not null && action != AppResources.Cancel)
                Navigation.NavigateTo(Common.Routes.Instance.CreateOrEditMemberRoute, RosterMemberCreateQueryProperty.Create(Team, teamInfo, isStaff: action.EqualsIgnoreCase(AppResources.Staff), rosterId: Team?.Rosters?.FirstOrDefault()?.Id));
        });
    }

    /// <summary>
    /// Turns an event into a card. Only the Event and Game types produce one, and any other type or
    /// a null event yields null. Both card kinds carry the attendee bottom view action. The
    /// attendee row and flags depend on the current user's own attendee records.
    /// </summary>
    protected BaseCalendarEventItem BuildCalendarEventItem(LanvaNix.Services.Models.Event item)
    {
        BaseCalendarEventItem eventItem = null;

        if (item is not null)
        {
            var eventType = item.GetEventType();
            switch (eventType)
            {
                case ExtensionMethods.EventType.Event:
                    // An event card falls back to a grey avatar background when its team has no
                    // color. The game card below has no such fallback.
                    CalendarTeamEventItem calendarItem = new()
                    {
                        Event = item,
                        Time = item.EventTimeFormatted(),
                        TeamImageModel = new()
                        {
                            HeightRequest = 36,
                            PlaceholderLetters = item.EventTeamName().GetInitials(),
                            BackgroundColor = item.EventTeam()?.GetAvatarColor() ?? Colors.Grey,
                            ImageUrl = item.EventTeam()?.GetTeamImage(),
                            HasShadow = false
                        },
                        ShowAttendeeAction = ShowAttendeeBottomView,
                    };

                    eventItem = calendarItem;
                    break;
                case ExtensionMethods.EventType.Game:
                    CalendarGameEventItem gameItem = new()
                    {
                        Event = item,
                        Time = item.EventTimeFormatted(),
                        GameTitle = item.EventTitle(),
                        TeamImageModel = new()
                        {
                            HeightRequest = 36,
                            PlaceholderLetters = item.EventTeamName().GetInitials(),
                            BackgroundColor = item.EventTeam()?.GetAvatarColor(),
                            ImageUrl = item.EventTeam()?.GetTeamImage(),
                            HasShadow = false
                        },
                        ShowAttendeeAction = ShowAttendeeBottomView
                    };

                    eventItem = gameItem;
                    break;
            }

            // A game card is also a CalendarTeamEventItem, as the type test in
            // ShowAttendeeBottomView shows, so both kinds get the details action.
            if (eventItem is CalendarTeamEventItem calendarEventItem)
            {
                calendarEventItem.ShowEventDetailsAction = ShowNextEventDetails;
            }

            if (eventItem is not null)
            {
                // The full attendee list is given the more-options and response-change callbacks,
                // so taps on an attendee route back to this view model.
                eventItem.Attendees = item.Attendees(ShowAttendeeMoreOptions, ChangeAttendeeResponse);
                var myEventAttendees = item.GetMyEventAttendees();
                if (myEventAttendees?.Count > 0)
                {
                    eventItem.AttendeeSection = BuildAttendeeSection(myEventAttendees);
                }

                // If any of the user's own attendee records has a response other than Unknown, the
                // list is shown. Otherwise the response prompt is shown. With no records for the
                // user, both are hidden.
                if (myEventAttendees?.Count > 0)
                {
                    var hasResponded = myEventAttendees.Exists(x => x.GetEventAttendeeResponse() is not EventAttendeeResponse.Unknown);

                    eventItem.ShowAttendeeList = hasResponded;
                    eventItem.ShowAttendeeOption = !hasResponded;
                }
                else
                {
                    eventItem.ShowAttendeeList = false;
                    eventItem.ShowAttendeeOption = false;
                }

            }
        }

        return eventItem;
    }

    /// <summary>
    /// Fills the bottom sheet texts and height for an event's attendees and then asks the page to
    /// show it. Nothing happens for a null item or one without attendees.
    /// </summary>
    protected virtual void ShowAttendeeBottomView(CalendarTeamEventItem item)
    {
        if (item is null || item.Attendees?.Count is null || item.Attendees.Count == 0)
            return;

        List<String> titles = new();
        // Formats the local start time as, for example, "Mar 05, 7:30 PM". A missing start leaves
        // the time out of the subheader.
        var startDateLocal = item?.Event?.StartDateTime.ConvertToLocalTime()?.ToString("MMM dd, h:mm tt");

        if (!string.IsNullOrEmpty(startDateLocal))
            titles.Add(startDateLocal);

        var attendeesTitle = string.Empty;

        // A game uses its game title and an event uses its name. The subheader joins them as "time
        // - title".
        if (item is CalendarGameEventItem game)
        {
            attendeesTitle = game?.GameTitle;
        }
        else
        {
            attendeesTitle = item?.Name;
        }
        titles.Add(attendeesTitle);

        string joinedString = string.Join(" - ", titles);
        AttendeesViewSubheader = joinedString;
        // The sheet grows by 104.5 per attendee on a base of 80. For example, 3 attendees give 80
        // + 313.5 = 393.5.
        AttendeesViewHeight = 80 + (item.Attendees.Count * 104.5);

        var pos = Items.IndexOf(item);
        // Runs the page's show method on a background task without awaiting it. ViewManager must
        // be set by then.
        Task.Run(ViewManager.ShowAttendeeBottomViewAsync);
    }

    /// <summary>
    /// Builds the avatar row with exactly four slots. Slots without an attendee get zero-height
    /// placeholders. A badge appears only on attendees who have responded.
    /// </summary>
    protected EventAttendeeSection BuildAttendeeSection(List<EventAttendee> attendees)
    {
        var attendeeMainView = new EventAttendeeSection();
        for (int i = 0; i < 4; i++)
        {
            if (i < attendees.Count)
            {
                var singleAttendee = attendees[i];
                var attendeeView = new AvatarImageComponentModel()
                {
                    HasShadow = false,
                    HeightRequest = 36,
                    BackgroundColor = ColorUtil.GetColorFromResource("PrimaryLight"),
                    ImageUrl = singleAttendee.Headshot?.ImageUrls?.Medium,
                    PlaceholderLetters = singleAttendee.Name.GetInitials(),
                    ShowTopBadge = singleAttendee.GetEventAttendeeResponse() is not EventAttendeeResponse.Unknown,
                    TopBadgeHeight = 14,
                    TopBadgeImageSource = singleAttendee.GetEventAttendeeResponse().GetEventAttendeeResponseImageSource(),
                };

                attendeeMainView.AttendeeList[i] = attendeeView;
            }
            else
            {
                var attendeeView = new AvatarImageComponentModel()
                {
                    HasShadow = false,
                    HeightRequest = 0,
                    ShowTopBadge = false,
                    TopBadgeHeight = 0,
                };
                attendeeMainView.AttendeeList[i] = attendeeView;
            }
        }

        // With more than four attendees, slot 3 becomes a "+N" bubble counting everyone not drawn.
        // For 6 attendees, slots 0–2 show the first three and slot 3 shows "+3". Exactly four
        // attendees fill all four slots with no bubble.
        if (attendees.Count > 4)
        {
            attendeeMainView.Plus = $"+{attendees.Count - 3}";
            var attendeeView = new AvatarImageComponentModel()
            {
                HasShadow = false,
                HeightRequest = 24,
                BackgroundColor = ColorUtil.GetColorFromResource("PrimaryLight"),
                PlaceholderLetters = attendeeMainView.Plus,
                ShowTopBadge = false,
                TopBadgeHeight = 0,
            };
            attendeeMainView.AttendeeList[3] = attendeeView;
        }

        return attendeeMainView;
    }

    /// <summary>
    /// Sends the new response on a background task. On success it collapses the options, patches
    /// the next event card and keeps the returned attendee.
    /// </summary>
    protected virtual void ChangeAttendeeResponse(EventAttendeeItem attendeeItem, EventAttendeeResponse response)
    {
        Task.Run(async () =>
        {
            // Change response in API
            var result = await CalendarService.UpdateEventAttendeeAsync(attendeeItem.Attendee, response);
            if (result is not null)
            {
                attendeeItem.ShowAllOptions = false;
                // Runs before Attendee is replaced, so the previous record is the one removed from
                // the event's attendee list.
                UpdateCalendarItem(result, attendeeItem.Attendee);
                attendeeItem.Attendee = result;
            }

            // Runs even when the update returned null, so the options reset to match whatever
            // record the item still holds.
            attendeeItem.InitializeResponseOption();
        });
    }

    /// <summary>
    /// Rebuilds the next event card with the changed attendee swapped in. It acts only when that
    /// card is currently in Items.
    /// </summary>
    protected virtual void UpdateCalendarItem(EventAttendee result, EventAttendee old)
    {
        if (NextEventItem is not null)
        {
            var pos = Items.IndexOf(NextEventItem);
            if (pos >= 0)
            {
                // Update next event
                var item = NextEventItem.Event;
                // Removal relies on the old record's equality with the one in the event's list.
                // The new record is added at the end.
                item.EventAttendees.Remove(old);
                item.EventAttendees.Add(result);
                NextEventItem = BuildCalendarEventItem(item);

                // Replaces the card at the same index on the main thread. NextEventItem already
                // points to the new card, so later IndexOf calls find it.
                MainThread.BeginInvokeOnMainThread(() => { Items[pos] = NextEventItem; });
            }
        }
    }

    /// <summary>
    /// Does nothing here. Taps on an attendee's more-options have no effect unless a subclass
    /// overrides this.
    /// </summary>
    protected virtual void ShowAttendeeMoreOptions(EventAttendeeItem obj)
    {
    }

    protected virtual void ShowNextEventDetails(CalendarTeamEventItem item)
    {
        Navigation.NavigateTo(Common.Routes.Instance.EventDetailsRoute, EventDetailsQueryProperty.Create(item.Event));
    }

    #endregion

    #region TeamDetailsPage Menu Tile Items

    /// <summary>
    /// Gets the team's menu entries and returns an empty list when the service returns null. Any
    /// name containing "rsvp" is dropped, videos and photos merge into a single Gallery entry, and
    /// the rest is ordered by MenuItemsEnum.
    /// </summary>
    protected virtual async Task<List<TeamDetailsMenuItem>> GetAndSortApiMenuItemsAsync()
    {
        var menuItems = await TeamService.GetTeamMenuItemsAsync(Team?.Id, false);
        if (menuItems == null)
        {
            return new();
        }
        menuItems.RemoveAll(x => x.DisplayName.Contains("rsvp", StringComparison.InvariantCultureIgnoreCase));
        var videos = menuItems.FirstOrDefault(x => x.DisplayName.Equals("videos", StringComparison.InvariantCultureIgnoreCase));
        var photos = menuItems.FirstOrDefault(x => x.DisplayName.Equals("photos", StringComparison.InvariantCultureIgnoreCase));

        // Gallery is added when either videos or photos exists. Remove with a missing (null) entry
        // just returns false.
        if (videos != null || photos != null)
        {
            menuItems.Remove(videos);
            menuItems.Remove(photos);
            menuItems.Add(new TeamDetailsMenuItem() { DisplayName = AppResources.Gallery });
        }

        // Set correct sort of menu items
        string[] specificOrder = Enum.GetNames(typeof(MenuItemsEnum));
        // Each name sorts by its position among the MenuItemsEnum names. A name that is not an
        // enum name gets -1 and sorts ahead of all known ones.
        menuItems.Sort((x, y) => Array.IndexOf(specificOrder, x.DisplayName) - Array.IndexOf(specificOrder, y.DisplayName));

        return menuItems;
    }

    /// <summary>
    /// Maps each entry to a tile with an icon and a navigation command. Schedule, Roster and Chat
    /// tiles are skipped while the matching empty prompt is present.
    /// </summary>
    protected virtual List<TeamDetailOptionItem> GetTeamDetailPageMenuItems(List<TeamDetailsMenuItem> menuItems)
    {
        List<TeamDetailOptionItem> optionItems = new();
        Command action;
        string source;

        foreach (var item in menuItems)
        {
            source = string.Empty;
            // Starts each entry with no icon and a command that does nothing. An unrecognised name
            // keeps both.
            action = new Command(() => { });

            TeamDetailOptionItem optionItem = new TeamDetailOptionItem();

            // Only names that parse to a MenuItemsEnum member get an icon and a command. On
            // failure menuItemsEnum holds the enum's default value.
            if (Enum.TryParse(item.DisplayName, out MenuItemsEnum menuItemsEnum))
            {
                switch (menuItemsEnum)
                {
                    case MenuItemsEnum.Schedule:
                        source = ImageResourceManager.TeamSchedule;
                        action = new Command(() => { Navigation.NavigateTo(Common.Routes.Instance.ScheduleRoute, SchedulesQueryProperty.Create(Team)); });
                        break;
                    case MenuItemsEnum.Roster:
                        source = ImageResourceManager.TeamRoster;
                        action = new Command(() => { Navigation.NavigateTo(Common.Routes.Instance.TeamRosterRoute, RosterQueryProperty.Create(Team, teamInfo)); });
                        break;
                    case MenuItemsEnum.Standings:
                        source = ImageResourceManager.TeamStandings;
                        action = new Command(() => { Navigation.NavigateTo(Common.Routes.Instance.TeamStandingRoute, StandingsQueryProperty.Create(teamInfo)); });
                        break;
                    case MenuItemsEnum.Chat:
                        source = ImageResourceManager.TeamChat;
                        // optionItem is declared inside the loop, so each Chat command clears the
                        // dot on its own tile before opening the chat.
                        Action click = () =>
                        {
                            if (optionItem is not null)
                                optionItem.ShowDotIndicator = false;

                            OpenTeamChat();
                        };
                        action = new Command(click);
                        break;
                    case MenuItemsEnum.Messages:
                        source = ImageResourceManager.Envolope;
                        action = new Command(() => { Navigation.NavigateTo(Common.Routes.Instance.TeamMessagesRoute, TeamMessagesQueryProperty.Create(teamInfo)); });
                        break;
                    case MenuItemsEnum.News:
                        source = ImageResourceManager.News;
                        action = new Command(() => { Navigation.NavigateTo(Common.Routes.Instance.TeamNewsRoute, TeamNewsQueryProperty.Create(teamInfo)); });
                        break;
                    case MenuItemsEnum.Stats:
                        source = ImageResourceManager.ClipBoard;
                        action = new Command(() => { Navigation.NavigateTo(Common.Routes.Instance.TeamStatsRoute, StatsQueryProperty.Create(teamInfo)); });
                        break;
                    case MenuItemsEnum.Gallery:
                        source = ImageResourceManager.TeamGallery;
                        action = new Command(() => { Navigation.NavigateTo(Common.Routes.Instance.TeamGalleriesRoute, TeamGalleriesQueryProperty.Create(Team)); });
                        break;
                    default:
                        break;
                }
            }

            // The Chat tile is hidden along with the Roster tile whenever the empty-roster prompt
            // shows.
            if (
                MenuItemsEnum.Schedule == menuItemsEnum && EmptyScheduleItem is not null
                ||
                MenuItemsEnum.Roster == menuItemsEnum && EmptyRosterItem is not null
                ||
                MenuItemsEnum.Chat == menuItemsEnum && EmptyRosterItem is not null
               )
            {
                continue;
            }

            // The tile keeps the display name from the service as its title.
            optionItem.Type = menuItemsEnum;
            optionItem.Title = item.DisplayName;
            optionItem.ImageSource = FileImageSource.FromFile(source);
            optionItem.OptionCommand = action;
            optionItems.Add(optionItem);
        }

        return optionItems;
    }

    protected virtual void OpenTeamChat()
    {
        string chatId = Team?.Id;
        // The team id is passed as both arguments of the chat link. AppLinkHelper then opens it.
        string webLink = AppLinkBuilder.GetChatDetailsUri(chatId, chatId);
        AppLinkHelper.HandleAppLinkUrl(webLink);
    }

    /// <summary>
    /// Packs tiles into rows of three. A leftover single tile is added on its own and a leftover
    /// pair becomes a two-tile row. For example, 7 tiles give two rows of three and one single
    /// tile, and 5 tiles give one row of three and one pair.
    /// </summary>
    protected virtual void SizeAndAddMenuTiles(List<TeamDetailOptionItem> menuItems, List<ViewItem> viewItems)
    {
        List<ViewItem> groupedOptionItems = new();
        int itemInEachRow = 3;
        List<TeamDetailOptionItem> menuTiles = new();

        for (int i = 0; i < menuItems.Count; i++)
        {
            if (menuTiles.Count < itemInEachRow)
            {
                menuTiles.Add(menuItems[i]);
            }
            else
            {
                // A row is closed only when a fourth tile arrives, so the last full row is always
                // handled by the leftover check below.
                groupedOptionItems.Add(new Group3TeamDetailOption()
                {
                    Items = menuTiles
                });
                menuTiles = new();
                menuTiles.Add(menuItems[i]);
            }
        }

        if (menuTiles.Count > 0)
        {
            if (menuTiles.Count == 1)
            {
                groupedOptionItems.Add(menuTiles[0]);
            }
            else if (menuTiles.Count == 2)
            {
                groupedOptionItems.Add(new Group2TeamDetailOption()
                {
                    Items = menuTiles
                });
            }
            else
            {
                groupedOptionItems.Add(new Group3TeamDetailOption()
                {
                    Items = menuTiles
                });
            }
        }

        // Both prompts go before the tile rows. Roster is inserted last at index 0, so the order
        // is roster prompt, schedule prompt, tiles.
        if (EmptyScheduleItem is not null)
        {
            groupedOptionItems.Insert(0, EmptyScheduleItem);
        }

        if (EmptyRosterItem is not null)
        {
            groupedOptionItems.Insert(0, EmptyRosterItem);
        }

        viewItems.AddRange(groupedOptionItems);
    }

    #endregion 

    #region Team Information Methods

    /// <summary>
    /// Looks up the ngin_team_id extended attribute, ignoring key case. A missing or blank value
    /// leaves teamInfo as it was.
    /// </summary>
    protected virtual async Task SetTeamInfoAsync()
    {
        var ngin_team_id = Team?.ExtendedAttributes?.FirstOrDefault(x => x.Key.EqualsIgnoreCase("ngin_team_id"))?.Value;
        if (string.IsNullOrWhiteSpace(ngin_team_id))
            return;

        teamInfo = await TeamService.TeamInfoAsync(ngin_team_id);
    }

    /// <summary>
    /// Loads the user's persona and decides whether the user created this team.
    /// </summary>
    private async Task SetIfCurrentUserIsTeamCreatorAsync()
    {
        userPersona = await AuthenticationService.GetUserSelfPersonaAsync();
        bool isIndependentTeam = Team?.IsIndependentTeam() ?? false;
        bool personaIsCurrentUser = Team?.TriggerRosterPersonas?.Any(x => x.Persona?.PersonaId == userPersona?.Id) ?? false;
        bool currentUserIsTeamAdmin = Team?.IsAdmin ?? false;
        // All three must hold: an independent team, a trigger roster persona whose id matches the
        // user's persona, and admin rights. For example, an admin of a non-independent team is not
        // a creator.
        IsTeamCreator = isIndependentTeam && personaIsCurrentUser && currentUserIsTeamAdmin;
    }

    #endregion

    #region Action Methods

    protected virtual void ShareTeam() => ShareUtil.ShareTeam(Team?.Id);

    /// <summary>
    /// Opens the create-or-edit team page for this team. Saving there hands a new Team back, which
    /// OnTeamChanged reloads.
    /// </summary>
    protected virtual void NavigateToTeamEdit()
    {
        var navQP = CreateTeamQueryProperty.Create(Team);
        Navigation.NavigateTo(Common.Routes.Instance.CreateOrEditTeamRoute, navQP);
    }

    [RelayCommand]
    protected virtual void NavigateBack() => Navigation.NavigateBack();

    [RelayCommand]
    protected virtual void UpdateTeamFavoriteStatus()
    {
        // Unfavoriting runs on a background task because it asks for confirmation first.
        // Favoriting goes straight to ExecuteLoadingTask.
        if (IsFavoriteTeam)
            Task.Run(UnfavoriteTeamAsync);
        else
            ExecuteLoadingTask(FavoriteTeamAsync);
    }

    protected virtual async Task UnfavoriteTeamAsync()
    {
        var teamName = Team?.Name ?? string.Empty;
        // Users whose team this is get the rostered-team warning in front of the standard removal
        // text.
        var message = Team.IsMyTeam() ? AppResources.RemoveRosteredTeamMessage + " " : string.Empty;
        message += string.Format(AppResources.RemoveTeamMessage, teamName);

        bool response = await Alerts.DisplayActionAlertAsync(
                                        AppResources.RemoveTeam,
                                        message,
                                        AppResources.Remove);
        // Declining the alert leaves everything unchanged.
        if (!response)
            return;

        ExecuteLoadingTask(
            async ()
                =>
            {
                bool success = await TeamService.RemoveFavoriteTeamAsync(Team?.Id);
                if (!success)
                    return;

                // Finds the star by reference. The fallback of 1 applies only when TabBarItems or
                // its ActionItems is null.
                var favoriteTeamCornerItemIndex = TabBarItems?.ActionItems?.IndexOf(tabBarFavoriteItem) ?? 1;
                TabBarItems.ActionItems[favoriteTeamCornerItemIndex].ActionItemImage = ImageResourceManager.StarOutlineBlue;

                // Drops the local fan role and tells the team list to remove the team, but only
                // after the service reports success.
                Team?.UserTeamRoles.Remove("fan");
                IsFavoriteTeam = false;
                WeakReferenceMessenger.Default.Send(new TeamListDeleteItemMessage(Team));
            });
    }

    protected virtual async Task FavoriteTeamAsync()
    {
        // Closes the favorite pop-up before the request, whatever the outcome.
        IsFavoriteTeamPopUpVisible = false;
        var request = new FavoriteTeamRequest
        {
            OriginatorId = Team?.OriginatorId,
            OriginatorSystem = Team?.OriginatorSystem,
            OriginatorType = Team?.OriginatorType,
        };
        bool success = await TeamService.FavoriteTeamAsync(Team?.Id, request);
        if (!success)
            return;

        // On success the star is filled and a local fan role is added. This keeps IsFan, and so
        // the banner rules, consistent on a later reload.
        var favoriteTeamCornerItemIndex = TabBarItems?.ActionItems?.IndexOf(tabBarFavoriteItem) ?? 1;
        TabBarItems.ActionItems[favoriteTeamCornerItemIndex].ActionItemImage = ImageResourceManager.StarFillBlue;
        Team?.UserTeamRoles.Add("fan");
        IsFavoriteTeam = true;

        // Tells the team list to add this team.
        WeakReferenceMessenger.Default.Send(new TeamListAddItemMessage(Team));
    }

    [RelayCommand]
    protected virtual void ShowHideFavoriteTeamPopUp() => IsFavoriteTeamPopUpVisible = !IsFavoriteTeamPopUpVisible;

    [RelayCommand]
    protected virtual void ShowHideFanPopUp() => IsFanPopUpVisible = !IsFanPopUpVisible;

    [RelayCommand]
    protected virtual void RequestTeamAccess()
    {
        // Each value has a fallback: a generic phrase for the team, a placeholder for the name,
        // and a placeholder for a missing primary email.
        var teamName = Team?.Name ?? "this team";
        var userName = userPersona?.FirstLastName ?? AppResources.FirstName;
        var email = userPersona?.EmailAddresses?.FirstOrDefault(x => x.IsPrimary.GetValueOrDefault())?.Address ?? AppResources.InvalidEmailAddress;

        string message = @$"Hello!" +
            $"\nI am an athlete or guardian who should be connected to {teamName}. Please add me to the roster, or help me get set up as guardian so I can RSVP, receive messages, and participate in team chat." +
            $"\n\n • Team Name: {teamName}\n • My Name: {userName}\n • My Email Address: {email}\n\nFor information about how to add to the team roster, visit this help article: https://help.example/en/articles/84" +
            $"\n\nThank You!";

        // Hands the text to the platform share sheet for the user to send. Nothing is sent
        // directly from here.
        ShareUtil.ShareText(message);

        // On a public team the request comes from the fan pop-up, which is toggled closed here.
        if (IsTeamPublic)
        {
            ShowHideFanPopUp();
        }
    }

    #endregion

    #region Messages

    /// <summary>
    /// Replaces any card whose event id matches the changed event (ignoring case) with a freshly
    /// built card. Nothing happens before Items exists or for a null event.
    /// </summary>
    public virtual void Receive(EventChangedMessage message)
    {
        if (message.Value != null && Items is not null)
        {
            // Only calendar cards are checked, and the first match wins.
            var item = Items.FirstOrDefault(x => x is BaseCalendarEventItem bItem && bItem?.Event?.Id.EqualsIgnoreCase(message?.Value?.Id) is true);
            if (item is not null)
            {
                var pos = Items.IndexOf(item);
                BaseCalendarEventItem itemUpdated = BuildCalendarEventItem(message.Value);
                // The rebuilt card may be null for an unsupported event type, in which case that
                // slot holds null.
                MainThread.BeginInvokeOnMainThread(() => { Items[pos] = itemUpdated; });
            }
        }
    }

    #endregion
}
