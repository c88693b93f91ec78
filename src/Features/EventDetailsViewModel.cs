/*
 * Backs the event details page. Given an Event passed in through navigation, it resolves the team
 * and loads permissions and time zones. It then builds separate view-item lists for a details tab,
 * an optional game summary tab and an RSVP tab, which is split into all, player and staff views.
 * The bound Items collection is always a fresh copy of one of those lists, chosen by SwitchTab or
 * LoadRsvpsItems, so rows moved on screen must be copied back into the backing list they came
 * from. Attendee response changes go to CalendarService on a background task, then rows are
 * regrouped in each affected list and summary counts are recounted.
 */
using Microsoft.Maui.Devices.Sensors;
using LanvaNix.Common;
using LanvaNix._Common.Cells;
using LanvaNix.Features.AddGame;
using LanvaNix.Features.Schedules;
using static LanvaNix.Resources.Strings.AppResources;

namespace LanvaNix.Features;

[QueryProperty(nameof(Event), "Event")]
public partial class EventDetailsViewModel : BaseViewModel, IRecipient<EventChangedMessage>, IRecipient<GameScoredMessage>
{
    #region Properties

    /// <summary>
    /// Page that owns the visual tabs; SwitchTab calls it to change the visible tab and to reset
    /// attendee row state, and each call is skipped while it is null.
    /// </summary>
    public EventDetailsPage ViewManager { get; set; }
    protected CalendarService CalendarService { get; }
    protected RosterService RosterService { get; }
    protected TeamService TeamService { get; }
    [ObservableProperty] public string teamName;
    [ObservableProperty] public string subtitle;
    /// <summary>
    /// Collection the page's list shows; it is rebuilt from one of the backing lists, so the row
    /// objects are shared but adding, removing or moving rows in one does not affect the other.
    /// </summary>
    [ObservableProperty] public ObservableCollection<ViewItem> items;
    /// <summary>
    /// True only for games in progress or final; set by SetupSumaryView.
    /// </summary>
    [ObservableProperty] public bool showSummary;
    /// <summary>
    /// Cleared for fans; otherwise set when the RSVP build starts, and BuildRsvpsItemsAsync can
    /// reset it when the roster has no personas.
    /// </summary>
    [ObservableProperty] public bool showRSVP;
    /// <summary>
    /// Built by SetupTabbarItemsAsync; while it is non-null, later calls leave it as is.
    /// </summary>
    [ObservableProperty] TabBarActionModel tabBarItems;

    /// <summary>
    /// Backing lists for the details, all-RSVP, players-only, staff-only and game summary views.
    /// The RSVP lists hold the same EventAttendeeItem instances, so one row object can be found and
    /// moved by reference in each list.
    /// </summary>
    protected List<ViewItem> detailsItems;
    protected List<ViewItem> rsvpsItems;
    protected List<ViewItem> rsvpsPlayerItems;
    protected List<ViewItem> rsvpsStaffItems;
    protected List<ViewItem> summaryItems;
    /// <summary>
    /// Formatted time text produced while the details list is built; sharing and reminder records
    /// reuse it, so it is null until BuildDetailsItemsAsync has run.
    /// </summary>
    protected string eventTime;
    protected TSTeam team;
    /// <summary>
    /// Permission flags loaded in LoadPageAsync. They gate the Edit action and the reminder button,
    /// and decide whether a user may change another attendee's response.
    /// </summary>
    protected bool canCreateAndEditEventAndGame;
    protected bool isTeamAdmin;
    /// <summary>
    /// Time zones used by ShareEventGame to express the start date in the event's zone; this is an
    /// empty list when the service returns null.
    /// </summary>
    protected List<SETimeZone> seTimeZones;
    protected Microsoft.Maui.Controls.Command navigateBackCommand;
    protected Microsoft.Maui.Controls.Command<string> switchTabCommand;
    /// <summary>
    /// Set from the navigation query property "Event"; LoadPageAsync stops with an error when it is
    /// missing.
    /// </summary>
    public Event Event { get; set; }
    /// <summary>
    /// Event returned by CalendarService together with its attendee list, used to build the RSVP
    /// rows; response changes are mirrored into Event, not into this one.
    /// </summary>
    protected Event FullEvent { get; set; }
    public bool IsAllShowing { get; set; }
    public bool IsPlayersShowing { get; set; } = false;
    public bool IsStaffShowing { get; set; } = false;
    /// <summary>
    /// Tab key: "details" after load, then whatever SwitchTab was given; ChangeAttendeeResponse
    /// compares it to decide which lists are on screen.
    /// </summary>
    protected string SelectedTab { get; set; }
    /// <summary>
    /// Role filter of the RSVP tab: null means the all-attendees list, while Player or Staff means
    /// the matching sublist.
    /// </summary>
    protected RosterRole? SelectedRosterRole { get; set; }

    #endregion
    #region Setup

    /// <summary>
    /// Initializes a new instance of the <see cref="EventDetailsViewModel"/> class.
    /// </summary>
    public EventDetailsViewModel(CalendarService calendarService, RosterService rosterService, TeamService teamService)
    {
        // Each service is required, so a null fails construction at once instead of at first use.
        CalendarService = calendarService ?? throw new ArgumentNullException(nameof(calendarService));
        RosterService = rosterService ?? throw new ArgumentNullException(nameof(rosterService));
        TeamService = teamService ?? throw new ArgumentNullException(nameof(teamService));

        // WeakReferenceMessenger holds recipients weakly, so these registrations do not keep the
        // view model alive; the two Receive methods handle the messages.
        WeakReferenceMessenger.Default.Register<EventChangedMessage>(this);
        WeakReferenceMessenger.Default.Register<GameScoredMessage>(this);
    }

    /// <inheritdoc />
    protected override async Task LoadPageAsync(PageLoadArgs loadArgs)
    {
        // Without an Event nothing can be loaded, so the error is reported and the page stays
        // empty.
        if (Event is null)
        {
            HandleError(new ArgumentNullException(nameof(Event)));
            return;
        }

        // Team resolution falls back in order: the user's own team in a game, then the team
        // attached to the event, then a service lookup by the event's team principal id.
        if (Event?.GetEventType() is EventType.Game)
        {
            team = await Event.GetMyGameTeamAsync();
        }

        if (team is null)
        {
            team = Event?.EventTeam();
        }

        if (team is null)
        {
            team = await TeamService.GetTeamByIdAsync(Event?.GetEventTeamPrincipal()?.id, false);
        }

        // If every source failed, loading stops before any permission or list work.
        if (team is null)
        {
            HandleError(new ArgumentNullException(nameof(team)));
            return;
        }

        TeamName = team?.Name ?? string.Empty;
        Subtitle = Event?.GetEventType().GetEventTypeName() ?? string.Empty;

        // Both permission checks and the time-zone fetch run concurrently; missing results fall
        // back to false or an empty list.
        Task<bool> canCreateAndEditEventAndGameTask = team?.CanCreateAndEditEventOrGameAsync();
        Task<bool> isTeamAdminTask = team?.IsTeamAdminAsync();
        Task<List<SETimeZone>> seTimeZonesTask = CalendarService.GetTimeZonesAsync(false);
        await Task.WhenAll(canCreateAndEditEventAndGameTask, isTeamAdminTask, seTimeZonesTask);
        canCreateAndEditEventAndGame = canCreateAndEditEventAndGameTask?.Result ?? false;
        isTeamAdmin = isTeamAdminTask?.Result ?? false;
        seTimeZones = seTimeZonesTask?.Result ?? new List<SETimeZone>();

        // The details and RSVP lists build concurrently while the tab bar and summary are set up.
        // The tab bar must come after the permission flags above, because it reads
        // canCreateAndEditEventAndGame.
        var tabTaskList = new List<Task<List<ViewItem>>>();

        Task<List<ViewItem>> detailsItemsTask = BuildDetailsItemsAsync();
        tabTaskList.Add(detailsItemsTask);
        ShowRSVP = false;
        // Fans get no RSVP tab, so only the details task is started and tabTaskList holds a single
        // entry.
        if (team?.IsFan() == false)
        {
            Task<List<ViewItem>> rsvpsItemsTask = BuildRsvpsItemsAsync();
            tabTaskList.Add(rsvpsItemsTask);
            ShowRSVP = true;
        }

        await SetupTabbarItemsAsync();
        SetupSumaryView();

        await Task.WhenAll(tabTaskList);
        detailsItems = detailsItemsTask?.Result ?? new List<ViewItem>();
        // ShowRSVP is read after the wait because the RSVP build can change it. When the RSVP task
        // exists it sits at index 1, since the details task was added first.
        if (ShowRSVP)
        {
            rsvpsItems = tabTaskList[1]?.Result ?? new List<ViewItem>();
            // Copies the current user's own attendee rows onto the details list, so both
            // rsvpsItems and detailsItems must already be set.
            AddAttendeeItems();
        }

        // The details tab is shown first, and SelectedTab must match so that SwitchTab and
        // ChangeAttendeeResponse know what Items holds.
        Items = new ObservableCollection<ViewItem>(detailsItems);
        SelectedTab = "details";
    }

    /// <summary>
    /// Setups the sumary view.
    /// </summary>
    protected virtual void SetupSumaryView()
    {
        ShowSummary = false;
        // A score summary exists only for games in progress or final; for any other event or
        // status, summaryItems keeps its previous value and ShowSummary stays false.
        if (Event?.GetEventType() is EventType.Game && (Event?.GameDetails?.GameStatus is EventGameStatus.InProgress or EventGameStatus.Final))
        {
            summaryItems = new List<ViewItem>
            {
                new GameSummaryScoreViewItem
                {
                    // Team colours fall back to gray when a team has no primary colour. The score
                    // is concatenated, so scores 3 and 1 read "3 - 1", and a missing score becomes
                    // an empty string, as in "3 - ".
                    LocationName = Event?.LocationName,
                    Team1Name = Event?.GameDetails?.Team1?.Name,
                    Team1Color = Event?.GameDetails?.Team1?.PrimaryColor?.GetTeamAvatarColor() ?? Colors.Gray,
                    Team2Name = Event?.GameDetails?.Team2?.Name,
                    Team2Color = Event?.GameDetails?.Team2?.PrimaryColor?.GetTeamAvatarColor() ?? Colors.Gray,
                    GameStatus = Event?.GameDetails?.GameStatus.EventGameStatusToString(),
                    StatusColor = Event?.GameDetails?.GameStatus.GetGameStatusColor(),
                    Score = Event?.GameDetails?.Team1?.Score + " - " + Event?.GameDetails?.Team2?.Score
                }
            };
            ShowSummary = true;
        }
    }

    /// <summary>
    /// Setups the tabbar items.
    /// </summary>
    protected virtual async Task SetupTabbarItemsAsync()
    {
        // Built once; while TabBarItems is set, later calls return without rebuilding it.
        if (TabBarItems is null)
        {
            // Share is always first, followed by a spacer before the floating action button; Score
            // and Edit are appended after these when permitted.
            var tabBarItems = new List<TabBarActionItem>
            {
                new () { ActionItemImage = ImageResourceManager.ShareBlue, ActionItemCommand = new Microsoft.Maui.Controls.Command(ShareEventGame) },
                new () { IsEmptySpace = true } // Add empty item to add space between share icon and fab
            };

            // The Score action appears only for games, and only when the team grants score
            // permission.
            if (Event?.GetEventType() is EventType.Game)
            {
                bool canAddGameScore = await team?.CanAddGameScoreAsync();
                if (canAddGameScore)
                {
                    tabBarItems.Add(new TabBarActionItem { ActionItemImage = ImageResourceManager.ScoreBoardBlue, ActionItemTitle = Score, ActionItemCommand = new Microsoft.Maui.Controls.Command(ShowScoreGame) });
                }
            }

            if (canCreateAndEditEventAndGame)
            {
                tabBarItems.Add(new TabBarActionItem { ActionItemImage = ImageResourceManager.EditPencilBlue, ActionItemTitle = Edit, ActionItemCommand = new Microsoft.Maui.Controls.Command(ShowModifyEvent) });
            }

            // The bound property is assigned on the main thread because this method can resume
            // after an await away from it.
            MainThread.BeginInvokeOnMainThread(() => TabBarItems = new TabBarActionModel(new ObservableCollection<TabBarActionItem>(tabBarItems)));
        }
    }

    /// <summary>
    /// View to modify event or game
    /// </summary>
    protected virtual void ShowModifyEvent()
    {
        // Games open the game editor together with the resolved team; other events open the event
        // editor with the event alone.
        if (Event?.GetEventType() is EventType.Game)
        {
            Utils.Navigation.NavigateTo(Routes.Instance.CreateOrEditGameRoute, ManageGameQueryProperty.Create(Event, team));
        }
        else
        {
            Utils.Navigation.NavigateTo(Routes.Instance.CreateOrEditEventRoute, ManageEventQueryProperty.Create(Event));
        }
    }

    /// <summary>
    /// Share event or game
    /// </summary>
    protected virtual void ShareEventGame()
    {
        // Each part falls back to placeholder text when it is missing. The date is taken in the
        // event's own time zone and written as weekday, month name, two-digit day and four-digit
        // year.
        string title = string.IsNullOrWhiteSpace(Event?.Title) ? DefaultEventTitle : Event?.Title;
        DateTime? startDateTime = Event?.StartDateTimeInTimeZone(seTimeZones);
        string date = startDateTime?.ToString("dddd, MMMM dd, yyyy") ?? DefaultDateDetail;
        // eventTime comes from BuildDetailsItemsAsync, so sharing before the details list is built
        // uses the TBD text.
        string time = string.IsNullOrWhiteSpace(eventTime) ? Tbd : eventTime;
        string locationName = string.IsNullOrWhiteSpace(Event?.LocationName) ? EventShareTbd : Event?.LocationName;
        string locationAddress = string.IsNullOrWhiteSpace(Event?.LocationAddress) ? EventShareTbd : Event?.LocationAddress;
        // Every part except the address carries its own trailing newline, and the intro line
        // carries two, so ShareDetailsFormat only has to place them.
        string shareText = string.Format(ShareDetailsFormat, SpotlightEventMessage + Environment.NewLine + Environment.NewLine, title + Environment.NewLine, date + Environment.NewLine, time + Environment.NewLine, locationName + Environment.NewLine, locationAddress);
        Utils.ShareUtil.ShareText(shareText);
    }

    /// <summary>
    /// View to score game
    /// </summary>
    protected virtual void ShowScoreGame()
    {
        Utils.Navigation.NavigateTo(Routes.Instance.ScoreGameRoute, ScoreGameQueryProperty.Create(Event));
    }

    /// <summary>
    /// Build details list
    /// </summary>
    /// <returns>Details list</returns>
    protected virtual async Task<List<ViewItem>> BuildDetailsItemsAsync()
    {
        // Rows are added in display order: optional map, header, location or TBD row, then game
        // uniform and notes or the event description, and finally an ad, which AddAttendeeItems
        // expects to find last.
        var items = new List<ViewItem>();

        Location location = null;
        try
        {
            // The address is geocoded, and the first match becomes both the map row and the
            // coordinates of the location row; no match means no map row.
            if (!string.IsNullOrEmpty(Event?.LocationAddress))
            {
                var locations = await Geocoding.Default.GetLocationsAsync(Event?.LocationAddress);
                location = locations?.FirstOrDefault();
                if (location is not null)
                {
                    items.Add(new MapViewItem
                    {
                        Location = location,
                        LocationName = Event?.LocationName ?? string.Empty,
                        Action = OnLocationTapped
                    });
                }
            }
        }
        catch (Exception)
        {
            //Ignored, because some devices will throw errors for geolocation, so we still want to show details normally even if we cannot display a map.
        }

        // eventTime is stored on the view model here because sharing and RSVP reminders reuse it.
        eventTime = Event?.EventTimeFormatted();
        var headerItem = new EventHeaderViewItem { Event = Event, Time = eventTime };
        // The start time is converted to local time for the header date: today reads as the
        // localized Today text plus month and day, and any other day as weekday, month and day.
        DateTime? startTime = Event?.StartDateTime.ConvertToLocalTime();
        if (startTime.HasValue)
        {
            if (!startTime.Value.IsToday())
            {
                headerItem.Date = $"{startTime:dddd, MMMM dd}";
            }
            else
            {
                headerItem.Date = $"{Today}, {startTime:MMMM dd}";
            }
        }

        if (Event?.GetEventType() is EventType.Game)
        {
            // The arrival offset in minutes is subtracted from the local start, so 30 minutes
            // before a 7:00 PM start gives "6:30 PM" in the Arriveby text; zero means no arrive-by
            // line.
            int numMinutes = Event?.GameArrivalTime() ?? 0;
            if (numMinutes != 0)
            {
                DateTime startDateTime = Event?.StartDateTime.ConvertToLocalTime() ?? DateTime.Now;
                DateTime arriveByTime = startDateTime.AddMinutes(numMinutes * -1);
                string arriveByTimeString = $"{arriveByTime:h:mm tt}";
                headerItem.ArriveBy = string.Format(AppResourceManager["Arriveby"].ToString(), arriveByTimeString);
            }
            else
            {
                headerItem.ArriveBy = null;
            }

            // Games title the header with the event's computed title and no subtitle; other events
            // use the raw title with the team name below it.
            headerItem.Title = Event?.EventTitle();
            headerItem.SubTitle = string.Empty;
        }
        else
        {
            headerItem.Title = Event?.Title;
            headerItem.SubTitle = Event?.EventTeamName();
        }

        items.Add(headerItem);

        // The location row gets the geocoded location, which is null when geocoding failed or
        // found nothing, so tapping it then falls back to the address in OpenLocation.
        if (!string.IsNullOrEmpty(Event?.LocationAddress))
        {
            var eventLocationItem = new EventLocationViewItem
            {
                Title = AppResources.Location,
                Location = location,
                LocationName = Event?.LocationName ?? string.Empty,
                Address1 = Event?.LocationAddress,
                LocationDetails = Event?.LocationDescription,
                Action = OnLocationTapped
            };
            items.Add(eventLocationItem);
        }
        else
        {
            var noLocationItem = new InformationCellModel
            {
                Title = AppResources.Location,
                Information = Tbd
            };
            items.Add(noLocationItem);
        }

        // Uniform and private notes rows are game-only and appear only when non-blank; other
        // events show their description instead when it is non-blank.
        if (Event?.GetEventType() is EventType.Game)
        {
            var teamUniform = Event?.GetTeamUniform();
            if (!string.IsNullOrWhiteSpace(teamUniform))
            {
                var uniformItem = new InformationCellModel
                {
                    Title = Uniform,
                    Information = teamUniform
                };
                items.Add(uniformItem);
            }

            var privateTeamNotes = Event?.GetTeamPrivateNotes();
            if (!string.IsNullOrWhiteSpace(privateTeamNotes))
            {
                var notesItem = new InformationCellModel
                {
                    Title = TeamNotes,
                    Information = privateTeamNotes
                };
                items.Add(notesItem);
            }
        }
        else if (!string.IsNullOrWhiteSpace(Event?.Description))
        {
            var descriptionItem = new InformationCellModel
            {
                Title = Description,
                Information = Event?.Description
            };
            items.Add(descriptionItem);
        }

        // The ad row is added last, so AddAttendeeItems can find it at the end and insert attendee
        // rows before it.
        if (AdsManager.ShowAds)
        {
            items.Add(new AdViewItem { UnitId = AdsManager.BannerUnitId });
        }

        return items;
    }

    /// <summary>
    /// Open location
    /// </summary>
    /// <param name="location">Location to open</param>
    /// <param name="locationName">Display name of location</param>
    protected virtual void OpenLocation(Microsoft.Maui.Devices.Sensors.Location location, string locationName)
    {
        // With neither coordinates nor an address there is nothing to open, so it returns before
        // touching the main thread.
        string eventLocationAddress = Event?.LocationAddress;
        bool isLocationNullOrWhitespace = string.IsNullOrWhiteSpace(eventLocationAddress);
        if (location is null && isLocationNullOrWhitespace)
        {
            return;
        }

        // Map launching runs on the main thread. Coordinates are tried first, and any failure
        // there falls through to the address search.
        MainThread.BeginInvokeOnMainThread(async () =>
        {
            try
            {
                if (location is not null)
                {
                    await location.OpenMapsAsync(new MapLaunchOptions { Name = locationName });
                    return;
                }
            }
            catch
            {
                // Unable to open maps
            }

            // Reached when coordinates were missing or failed to open; an address is still needed
            // for the fallback.
            if (isLocationNullOrWhitespace)
            {
                return;
            }

            // The address is URL-encoded into a maps web search query and opened with the system
            // launcher; a failure to launch is swallowed.
            string encodedLocationText = System.Net.WebUtility.UrlEncode(eventLocationAddress);
            string urlFormat = "http://maps.apple.com/?q={0}";
            string url = string.Format(urlFormat, encodedLocationText);
            try
            {
                await Launcher.OpenAsync(url);
            }
            catch (Exception)
            {
                // Unable to open maps
            }
            return;
        });
    }

    /// <summary>
    /// Handle location tapped by user, if is of type <see cref="LocationViewItem"/>.
    /// </summary>
    /// <param name="item"><see cref="ViewItem"/></param>
    protected virtual void OnLocationTapped(ViewItem item)
    {
        // Rows that are not location rows are ignored.
        if (item is LocationViewItem viewItem)
        {
            OpenLocation(viewItem.Location, viewItem.LocationName);
        }
    }

    /// <summary>
    /// Build rsvps list
    /// </summary>
    /// <returns>Rsvps list</returns>
    protected virtual async Task<List<ViewItem>> BuildRsvpsItemsAsync()
    {
        var list = new List<ViewItem>();
        // The full event and the team's first roster are fetched concurrently; attendees come from
        // the full event, and names and photos come from the roster.
        var eventTask = CalendarService.GetCalendarEventByIdAsync(team?.Id, Event?.Id);
        var rostersTask = RosterService.GetTeamRosterByIdAsync(team?.Rosters?.FirstOrDefault()?.Id);

        try
        {
            await Task.WhenAll(eventTask, rostersTask);
            FullEvent = eventTask.Result;
            var rosters = rostersTask.Result;
            // A roster without personas hides the RSVP tab.
            bool showAttendees = rosters?.RosterPersonas?.Any() ?? false;
            ShowRSVP = showAttendees;

            // Each attendee is matched to a roster persona by PersonaId, and the name falls back
            // from persona name to attendee name to empty. Users may change their own response and
            // admins anyone's; the full option set shows only while the response is Unknown.
            var attendees = FullEvent?.EventAttendees?.Select(x =>
                {
                    var persona = rosters?.RosterPersonas?.FirstOrDefault(y => y.PersonaId == x.PersonaId);
                    var eventAttendeeItem = new EventAttendeeItem
                    {
                        Attendee = x,
                        Roster = persona,
                        FullName = persona?.Name ?? x.Name ?? string.Empty,
                        AttendeeImageModel = new AvatarComponentModel()
                        {
                            ImageUrl = persona?.Headshot?.ImageUrls?.Small,
                            PlaceholderLetters = persona?.Name?.GetInitials() ?? string.Empty,
                            BackgroundColor = Utils.ColorUtil.GetColorFromResource("PrimaryLight"),
                            HeightRequest = 36,
                            HasShadow = false
                        },
                        CanChangeResponse = x.IsMyPersona || isTeamAdmin,
                        ShowSeparatorLine = true,
                        ShowAllOptions = x.GetEventAttendeeResponse() == EventAttendeeResponse.Unknown,
                        ShowAttendeeMoreOptions = ShowAttendeeMoreOptions,
                        ChangeAttendeeResponse = ChangeAttendeeResponse,
                    };
                    // Response options are derived from the fields set above, so this call must
                    // follow the initializer.
                    eventAttendeeItem.InitializeResponseOption();
                    return eventAttendeeItem;
                })?.ToList()
                ?? new List<EventAttendeeItem>();

            // Attendees whose role is neither Player nor Staff appear only in the all list.
            var playersList = new List<EventAttendeeItem>(attendees.Where(x => x.RosterRole is RosterRole.Player));
            var staffList = new List<EventAttendeeItem>(attendees.Where(x => x.RosterRole is RosterRole.Staff));

            // First generate data for all tab
            list.Add(BuildEventRsvpSummary(attendees));
            // Rows are sorted by response and each group gets a header, so groups appear in the
            // order of the EventAttendeeResponse values, below the summary row.
            var groups = attendees.OrderBy(x => x.Response).GroupBy(x => x.Response);
            foreach (var group in groups)
            {
                var header = new HeaderCellModel
                {
                    PrimaryText = group.Key.EventAttendeeResponseString()
                };
                list.Add(header);
                list.AddRange(group.ToList());
            }

            // Next generate data for player tab
            rsvpsPlayerItems = new();
            // The player list repeats the same layout, summary first, with the same item instances
            // as the all list; passing isPlayers makes the reminder button available.
            rsvpsPlayerItems.Add(BuildEventRsvpSummary(playersList, true));
            var playersGroup = playersList.OrderBy(x => x.Response).GroupBy(x => x.Response);
            foreach (var group in playersGroup)
            {
                var header = new HeaderCellModel
                {
                    PrimaryText = group.Key.EventAttendeeResponseString()
                };
                rsvpsPlayerItems.Add(header);
                rsvpsPlayerItems.AddRange(group.ToList());
            }

            // Finally generate data for staff tab
            rsvpsStaffItems = new();
            // Same layout for staff; isStaff enables the reminder button and marks the reminder
            // record as targeting staff.
            rsvpsStaffItems.Add(BuildEventRsvpSummary(staffList, false, true));
            var staffGroup = staffList.OrderBy(x => x.Response).GroupBy(x => x.Response);
            foreach (var group in staffGroup)
            {
                var header = new HeaderCellModel
                {
                    PrimaryText = group.Key.EventAttendeeResponseString()
                };
                rsvpsStaffItems.Add(header);
                rsvpsStaffItems.AddRange(group.ToList());
            }
        }
        catch (Exception ex)
        {
            // Failures are reported, and the rows built so far are returned, which may be just an
            // empty list.
            HandleError(ex);
        }

        return list;
    }

    /// <summary>
    /// Build rsvps summary
    /// </summary>
    /// <param name="items">Attendee items</param>
    /// <param name="isPlayers">Specifies if the list is a list of players</param>
    /// <param name="isStaff">Specifies if the list is a list of staff</param>
    /// <returns>Event rsvp sumary item</returns>
    protected EventRsvpSummaryViewItem BuildEventRsvpSummary(List<EventAttendeeItem> items, bool isPlayers = false, bool isStaff = false)
    {
        // Counts per response: five attendees with two Yes, one No and two Unknown give Total 5,
        // Yes 2, No 1, Maybe 0 and NoResponse 2.
        int total = items?.Count ?? 0;
        int yesCount = items?.Where(x => x.Response == EventAttendeeResponse.Yes)?.ToList()?.Count ?? 0;
        int noCount = items?.Where(x => x.Response == EventAttendeeResponse.No)?.ToList()?.Count ?? 0;
        int maybeCount = items?.Where(x => x.Response == EventAttendeeResponse.Maybe)?.ToList()?.Count ?? 0;
        int noResponseCount = items?.Where(x => x.Response == EventAttendeeResponse.Unknown)?.ToList()?.Count ?? 0;
        // The reminder record captures the counts and the staff flag as of this call, and the
        // command below passes it on unchanged.
        SendRsvpReminderRecord sendRsvpReminderRecord = new SendRsvpReminderRecord(eventTime, Event, isStaff, yesCount, noCount, maybeCount, noResponseCount);

        // The reminder button shows only on player or staff summaries, never on the all summary,
        // and only for users who may edit events.
        return new EventRsvpSummaryViewItem
        {
            Total = total,
            YesCount = yesCount,
            MaybeCount = maybeCount,
            NoCount = noCount,
            NoResponseCount = noResponseCount,
            SendReminderText = SendRSVPReminder,
            IsSendReminderVisible = canCreateAndEditEventAndGame && (isStaff || isPlayers),
            SendReminderCommand = new Microsoft.Maui.Controls.Command(() => NavigateToSendReminder(sendRsvpReminderRecord))
        };
    }

    /// <summary>
    /// Data handed to the reminder page: the formatted time, the event, whether staff are targeted,
    /// and the four response counts.
    /// </summary>
    public record SendRsvpReminderRecord(string EventTime, Event Event, bool IsStaff, int YesCount, int NoCount, int MaybeCount, int NoResponsesCount);
    /// <summary>
    /// Navigate to send reminder page
    /// </summary>
    protected virtual void NavigateToSendReminder(SendRsvpReminderRecord sendRsvpReminderRecord)
    {
        Utils.Navigation.NavigateTo(Routes.Instance.SendRsvpRemindRoute, SendRsvpReminderQueryProperty.Create(sendRsvpReminderRecord));
    }

    /// <summary>
    /// Add attendees to <see cref="detailsItems"/> list.
    /// Attendees are added before the AdViewItem if it is found.
    /// </summary>
    protected virtual void AddAttendeeItems()
    {
        // Only the current user's own rows are copied; the same instances stay in rsvpsItems, so a
        // response change shows on both tabs.
        var list = rsvpsItems.Where(x => x is EventAttendeeItem attendeeItem && attendeeItem.Attendee.IsMyPersona)?.ToList();
        if (list?.Count > 0)
        {
            // If the details list ends with an ad, the ad is taken off, the rows are appended and
            // the ad is put back so it stays last; otherwise the rows go at the end.
            if (detailsItems.LastOrDefault() is AdViewItem ad)
            {
                if (ad is not null)
                {
                    detailsItems.Remove(ad);
                    detailsItems.AddRange(list);
                    detailsItems.Add(ad);
                }
            }
            else
            {
                detailsItems.AddRange(list);
            }
        }
    }

    /// <summary>
    /// Show attendee more options.
    /// </summary>
    /// <param name="attendeeItem"></param>
    protected virtual void ShowAttendeeMoreOptions(EventAttendeeItem attendeeItem)
    {
        // Runs on a background task and shows an action sheet titled with the attendee's name,
        // offering Add Note or Edit Note depending on whether a note exists.
        Task.Run(async () =>
        {
            string noteAction = string.IsNullOrWhiteSpace(attendeeItem.Attendee.Note) ? AppResources.AddNote : AppResources.EditNote;
            string result = await Utils.Alerts.DisplayActionSheetAsync(attendeeItem.Attendee.Name, AppResources.Cancel, noteAction);
        });
    }

    /// <summary>
    /// Change the response of an attendee.
    /// </summary>
    /// <param name="attendeeItem">Attendee item</param>
    /// <param name="response">Response</param>
    protected virtual void ChangeAttendeeResponse(EventAttendeeItem attendeeItem, EventAttendeeResponse response)
    {
        // The whole change runs on a background task; list moves are marshalled to the main thread
        // inside UpdateRsvpsListAsync.
        Task.Run(async () =>
        {
            // The old response is read before the update so that its group header can be removed
            // if the group empties.
            var oldResponse = attendeeItem.Attendee.GetEventAttendeeResponse();
            var result = await CalendarService.UpdateEventAttendeeAsync(attendeeItem.Attendee, response);
            // On success the item takes the server's attendee. Options are reinitialized in both
            // cases, so a failed update redraws the row from the unchanged attendee.
            if (result is not null)
            {
                // We need to remove the OPTIONS tag for UI to update correctly
                attendeeItem.ShowAllOptions = false;
                attendeeItem.Attendee = result;
            }

            attendeeItem.InitializeResponseOption();
            if (result is null)
            {
                return;
            }

            // The change is mirrored into Event's attendee list, matched by Id ignoring case or,
            // failing that, by a valid PersonaId, before other listeners are told.
            var fullAttendee = Event?.EventAttendees?.FirstOrDefault(x => x.Id.Equals(result.Id, StringComparison.InvariantCultureIgnoreCase));
            if (fullAttendee is not null)
            {
                fullAttendee.Response = result.Response;
            }
            else
            {
                var fullAttendee2 = Event?.EventAttendees?.FirstOrDefault(x => x.IsValidPersonaId && x.PersonaId == result.PersonaId);
                if (fullAttendee2 is not null)
                {
                    fullAttendee2.Response = result.Response;
                }
            }
            
            WeakReferenceMessenger.Default.Send(new EventRsvpChangedMessage(Event));
            
            // On the RSVP tab, Items is a copy of one backing list, so the row is moved in Items
            // and Items is then copied back into the list it was loaded from; the other affected
            // list is updated separately.
            if (SelectedTab.Equals("rsvps"))
            {
                await UpdateRsvpsListAsync(Items, attendeeItem, response, oldResponse);
                // In the all-attendees view, the role sublist matching the attendee also needs its
                // row moved and its counts refreshed.
                if (SelectedRosterRole is null)
                {
                    rsvpsItems = new List<ViewItem>(Items.ToList());
                    var attendeeItemRosterRole = attendeeItem.RosterRole is RosterRole.Player ? rsvpsPlayerItems : attendeeItem.RosterRole is RosterRole.Staff ? rsvpsStaffItems : null;
                    if (attendeeItemRosterRole is not null)
                    {
                        await UpdateRsvpsListAsync(attendeeItemRosterRole, attendeeItem, response, oldResponse);
                        UpdateRsvpsSummaryItem(attendeeItemRosterRole);
                    }
                }
                else
                {
                    // In a role view, the all list is the other one that needs updating.
                    if (SelectedRosterRole is RosterRole.Player)
                    {
                        rsvpsPlayerItems = new List<ViewItem>(Items.ToList());
                    }
                    else if (SelectedRosterRole is RosterRole.Staff)
                    {
                        rsvpsStaffItems = new List<ViewItem>(Items.ToList());
                    }

                    await UpdateRsvpsListAsync(rsvpsItems, attendeeItem, response, oldResponse);
                    UpdateRsvpsSummaryItem(rsvpsItems);
                }

                // The summary counts of the visible list are recomputed last.
                UpdateRsvpsSummaryItem(Items.ToList());
            }
            else if (SelectedTab.Equals("details"))
            {
                // On the details tab no RSVP list is on screen, so the all list and the attendee's
                // role list are updated directly.
                await UpdateRsvpsListAsync(rsvpsItems, attendeeItem, response, oldResponse);
                UpdateRsvpsSummaryItem(rsvpsItems);

                if (attendeeItem.RosterRole is RosterRole.Player)
                {
                    await UpdateRsvpsListAsync(rsvpsPlayerItems, attendeeItem, response, oldResponse);
                    UpdateRsvpsSummaryItem(rsvpsPlayerItems);
                }
                else if (attendeeItem.RosterRole is RosterRole.Staff)
                {
                    await UpdateRsvpsListAsync(rsvpsStaffItems, attendeeItem, response, oldResponse);
                    UpdateRsvpsSummaryItem(rsvpsStaffItems);
                }
            }
        });
    }

    /// <summary>
    /// Update rsvps summary item
    /// </summary>
    /// <param name="list">List to update</param>
    protected virtual void UpdateRsvpsSummaryItem(List<ViewItem> list)
    {
        // Only lists with a summary row are touched. Counts are recounted from the attendee rows,
        // so moving one No to Yes in a list with 2 Yes and 1 No gives 3 and 0; Total is left as
        // built.
        if (list.FirstOrDefault(x => x is EventRsvpSummaryViewItem) is EventRsvpSummaryViewItem item)
        {
            int yes = list?.Where(x => x is EventAttendeeItem attendeeItem && attendeeItem.Response is EventAttendeeResponse.Yes)?.ToList()?.Count ?? 0;
            int no = list?.Where(x => x is EventAttendeeItem attendeeItem && attendeeItem.Response is EventAttendeeResponse.No)?.ToList()?.Count ?? 0;
            int maybe = list?.Where(x => x is EventAttendeeItem attendeeItem && attendeeItem.Response is EventAttendeeResponse.Maybe)?.ToList()?.Count ?? 0;
            int noResponse = list?.Where(x => x is EventAttendeeItem attendeeItem && attendeeItem.Response is EventAttendeeResponse.Unknown)?.ToList()?.Count ?? 0;
            item.YesCount = yes;
            item.MaybeCount = maybe;
            item.NoCount = no;
            item.NoResponseCount = noResponse;
            // The chart callback runs on the main thread, and only if the view has set it.
            MainThread.InvokeOnMainThreadAsync(() => item.UpdateRsvpCircleDrawable?.Invoke(item.Total, yes, maybe, no, noResponse));
        }
    }

    /// <summary>
    /// Update rsvps list and ensure proper grouping
    /// </summary>
    /// <param name="list">List to modify</param>
    /// <param name="attendeeItem">Attendee Item</param>
    /// <param name="response">Attendee Response</param>
    /// <param name="oldResponse">Attendee's old Response</param>
    protected virtual async Task UpdateRsvpsListAsync(IList<ViewItem> list, EventAttendeeItem attendeeItem, EventAttendeeResponse response, EventAttendeeResponse oldResponse)
    {
        // Ensure attendee is in the right group
        var newSection = list.FirstOrDefault(x => x is HeaderCellModel model && model.PrimaryText.Equals(response.EventAttendeeResponseString(), StringComparison.InvariantCultureIgnoreCase));
        // When a header for the new response exists, the row is removed and reinserted just below
        // it. IndexOf is taken after the removal, so [summary, Yes, A, No, B] with A moving to No
        // becomes [summary, Yes, No, A, B].
        if (newSection is not null)
        {
            // Move row to new section
            await MainThread.InvokeOnMainThreadAsync(() =>
            {
                list.Remove(attendeeItem);
                int pos = list.IndexOf(newSection);
                list.Insert(pos + 1, attendeeItem);
            });
        }
        else
        {
            // Move row to new section section
            var header = new HeaderCellModel
            {
                PrimaryText = response.EventAttendeeResponseString()
            };
            // Without a matching header, a new one is put at index 1, right after the summary row,
            // with the attendee below it.
            await MainThread.InvokeOnMainThreadAsync(() =>
            {
                list.Remove(attendeeItem);
                list.Insert(1, header);
                list.Insert(2, attendeeItem);
            });
        }

        // Ensure old group has at least one item, else remove the group
        bool oldExists = list.Any(x => x is EventAttendeeItem attendeeItem && attendeeItem.Attendee.GetEventAttendeeResponse() == oldResponse);
        // The old header is removed once no attendee still has the old response; the moved row
        // already holds the new attendee, so it is not counted. In the example Yes has no rows
        // left, leaving [summary, No, A, B].
        if (!oldExists)
        {
            var oldHeader = list.FirstOrDefault(x => x is HeaderCellModel model && model.PrimaryText.Equals(oldResponse.EventAttendeeResponseString(), StringComparison.InvariantCultureIgnoreCase));
            int oldPos = list.IndexOf(oldHeader);
            await MainThread.InvokeOnMainThreadAsync(() => list.RemoveAt(oldPos));
        }
    }
    #endregion
    #region Commands

    /// <summary>
    /// Created on first access and cached in the field.
    /// </summary>
    public ICommand NavigateBackCommand => navigateBackCommand ??= new Microsoft.Maui.Controls.Command(NavigateBack);
    /// <summary>
    /// Navigates back.
    /// </summary>
    protected virtual void NavigateBack()
    {
        Utils.Navigation.NavigateBack();
    }

    /// <summary>
    /// Gets the switch tab command.
    /// </summary>
    /// <value>The switch tab command.</value>
    public ICommand SwitchTabCommand => switchTabCommand ??= new Microsoft.Maui.Controls.Command<string>(SwitchTab);
    /// <summary>
    /// Switch tabs
    /// </summary>
    /// <param name="tab">Tab to switch to</param>
    protected virtual void SwitchTab(string tab)
    {
        // Selecting the current tab again does nothing, and the comparison ignores case.
        // SelectedTab takes the new value even for an unknown tab name.
        if (SelectedTab is not null && !SelectedTab.Equals(tab, StringComparison.CurrentCultureIgnoreCase))
        {
            switch (tab.ToLowerInvariant())
            {
                case "summary":
                    ViewManager?.SwitchTab(EventDetailsTab.Summary);
                    ReloadDetails(summaryItems);
                    break;
                case "details":
                    ViewManager?.SwitchTab(EventDetailsTab.Details);
                    ReloadDetails(detailsItems);
                    break;
                case "rsvps":
                    ViewManager?.SwitchTab(EventDetailsTab.Rsvps);
                    ReloadDetails(rsvpsItems);
                    // Entering the RSVP tab shows the all list, and the page resets its attendee
                    // row state.
                    ViewManager?.ResetAttendeeStatates();
                    break;
                default:
                    break;
            }

            SelectedTab = tab;
        }
    }

    /// <summary>
    /// Load rsvps items based on roster role
    /// </summary>
    /// <param name="rosterRole">Roster role</param>
    public virtual void LoadRsvpsItems(RosterRole? rosterRole)
    {
        // The role is stored so ChangeAttendeeResponse knows which backing list Items came from;
        // null or any other role shows the all list.
        SelectedRosterRole = rosterRole;
        switch (rosterRole)
        {
            case RosterRole.Player:
                ReloadDetails(rsvpsPlayerItems);
                break;
            case RosterRole.Staff:
                ReloadDetails(rsvpsStaffItems);
                break;
            default:
                ReloadDetails(rsvpsItems);
                break;
        }
    }
    #endregion
    #region Control Methods

    /// <summary>
    /// Reloads the view details.
    /// </summary>
    /// <param name="items">List of view items to set to the collection view.</param>
    protected virtual void ReloadDetails(List<ViewItem> items)
    {
        // A new collection is made on the main thread, so Items never is the backing list itself;
        // rows moved later in Items must be copied back.
        MainThread.BeginInvokeOnMainThread(() =>
        {
            Items = new ObservableCollection<ViewItem>(items);
        });
    }

    #endregion
    #region Messaging

    public virtual void Receive(EventChangedMessage message)
    {
        // Only messages for the same event id replace Event and reload the page, with the swap
        // done on the main thread.
        if (message?.Value is not null && message.Value.Id == Event?.Id)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                Event = message.Value;
                ReloadPage();
            });
        }
    }

    public virtual void Receive(GameScoredMessage message)
    {
        // Rebuilds the score summary from the current Event on the main thread, whichever game the
        // message refers to.
        MainThread.BeginInvokeOnMainThread(() =>
        {
            SetupSumaryView();
        });
    }
    #endregion
}
