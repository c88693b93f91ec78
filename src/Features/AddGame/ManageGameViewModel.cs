/*
 * Drives the page for creating, editing and deleting one team's game. Navigation query properties
 * supply the team, venue, subvenue, existing event and selected date, and the constructor builds
 * the form's view items up front. LoadPageAsync then decides between edit and create mode by
 * whether an Event arrived, loads the API time zones and the opponents, and calls UpdateItems to
 * fill the form. CreateGameRequest turns the form into a GameRequest, converting the start time
 * with the shared seTimeZones list. The create, edit and delete actions call the calendar
 * provider, broadcast a message through WeakReferenceMessenger and navigate back.
 */
using LanvaNix.Features.Team.AddGame;

namespace LanvaNix.Features.AddGame;

[QueryProperty(nameof(Team), "TSTeam")]
[QueryProperty(nameof(Venue), "Venue")]
[QueryProperty(nameof(Subvenue), "SubVenue")]
[QueryProperty(nameof(Event), "Event")]
[QueryProperty(nameof(SelectedDate), "SelectedDate")]
public partial class ManageGameViewModel : BaseViewModel
{
    /// <summary>
    /// Set from the "TSTeam" query parameter. Its Id is the team passed to every create, update,
    /// delete and opponent call, and NavigateBack clears it.
    /// </summary>
    [ObservableProperty]
    public TSTeam team;

    /// <summary>
    /// Choices for game length in minutes. DurationSelected marks the matching entry, and
    /// SelectedDuration is rebuilt from the minutes even when they match none of these values.
    /// </summary>
    [ObservableProperty]
    DurationOptions durationOptions = new(new ObservableCollection<DurationOption>
    {
        new DurationOption {Minutes = 30},
        new DurationOption {Minutes = 45},
        new DurationOption {Minutes = 60},
        new DurationOption {Minutes = 90},
        new DurationOption {Minutes = 120},
        new DurationOption {Minutes = 180},
    });

    /// <summary>
    /// Choices for how early the team should arrive, each labelled with the "early" text.
    /// ArrivalTimeSelected rebuilds the selected label and drops it for zero minutes.
    /// </summary>
    [ObservableProperty]
    DurationOptions arrivalTimeOptions = new(new ObservableCollection<DurationOption>
    {
        new DurationOption {Minutes = 15, PostText = AppResources._early},
        new DurationOption {Minutes = 30, PostText = AppResources._early},
        new DurationOption {Minutes = 45, PostText = AppResources._early},
        new DurationOption {Minutes = 60, PostText = AppResources._early},
        new DurationOption {Minutes = 90, PostText = AppResources._early},
        new DurationOption {Minutes = 120, PostText = AppResources._early}
    });

    /// <summary>
    /// One option per game status. GameStatusChanged and UpdateItems keep the IsSelected flags on
    /// these entries in step with GameStatusViewItem.
    /// </summary>
    [ObservableProperty]
    ObservableCollection<SelectorGameStatus> gameStatusOptions = new ObservableCollection<SelectorGameStatus> {
        new SelectorGameStatus {Value = EventGameStatus.Scheduled},
        new SelectorGameStatus {Value = EventGameStatus.InProgress},
        new SelectorGameStatus {Value = EventGameStatus.Final},
        new SelectorGameStatus {Value = EventGameStatus.Postponed},
        new SelectorGameStatus {Value = EventGameStatus.Delayed},
        new SelectorGameStatus {Value = EventGameStatus.Canceled}
    };

    /// <summary>
    /// True when the start time is to be decided. It is sent as TbdTime, it relaxes the duration
    /// check in IsDataValid, and StartDateTimeViewItem.ShowTime is kept as its inverse.
    /// </summary>
    [ObservableProperty]
    public bool hideTime;

    /// <summary>
    /// Sent as WithNotification on the game request.
    /// </summary>
    [ObservableProperty]
    public bool notifyTeam;

    /// <summary>
    /// When true, this team (Team1) is sent as home and the opponent (Team2) as away; when false
    /// the roles are reversed.
    /// </summary>
    [ObservableProperty]
    public bool isHome;

    /// <summary>
    /// While true, SelectedOpponent is a "TBD" placeholder with no Team, so the request carries an
    /// empty Team2 Id.
    /// </summary>
    [ObservableProperty]
    public bool opponentTBD;

    /// <summary>
    /// Built by BuildTimeZoneList from seTimeZones in LoadPageAsync. UpdateItems searches it to
    /// preselect a zone, so it must be loaded before UpdateItems runs.
    /// </summary>
    [ObservableProperty]
    ObservableCollection<ViewItem> timeZonesViewItems;

    /// <summary>
    /// LocationName, LocationAddress and LocationDetails are filled only by UpdateLocationItems,
    /// from the chosen venue or else from the existing event.
    /// </summary>
    [ObservableProperty]
    string locationName;

    [ObservableProperty]
    string locationAddress;

    [ObservableProperty]
    string locationDetails;

    [ObservableProperty]
    bool showLocationDetails;

    /// <summary>
    /// True when an existing Event was passed in, which switches UpdateItems to edit mode.
    /// </summary>
    [ObservableProperty]
    bool isEditGame;

    /// <summary>
    /// Deleting is allowed only when editing a game that is not affiliated.
    /// </summary>
    [ObservableProperty]
    bool canDeleteGame;

    [ObservableProperty]
    ObservableCollection<string> monthDaysList;

    [ObservableProperty]
    DurationOption selectedDuration;

    [ObservableProperty]
    DurationOption selectedArrivalTime;

    /// <summary>
    /// The opponent whose Team.Id is sent as Team2. It can become null after TBD is turned off or
    /// after an unknown id is chosen, and CreateGameRequest then sends an empty id.
    /// </summary>
    [ObservableProperty]
    TeamSelector selectedOpponent;

    /// <summary>
    /// Loaded by LoadOpponentsAsync; AddOpponent appends to it.
    /// </summary>
    [ObservableProperty]
    ObservableCollection<TeamSelector> opponentOptions;

    /// <summary>
    /// IsAffiliatedGame and the Game* fields below are a read-only summary, filled by UpdateItems
    /// only for affiliated events.
    /// </summary>
    [ObservableProperty]
    bool isAffiliatedGame;

    [ObservableProperty]
    string gameTitle;

    [ObservableProperty]
    string gameScheduledBy;

    [ObservableProperty]
    string gameTime;

    [ObservableProperty]
    string gameDate;

    [ObservableProperty]
    string gameLocationName;

    [ObservableProperty]
    string gameLocationDetails;

    [ObservableProperty]
    string gameLocationDescription;

    [ObservableProperty]
    string gameOrgInitials;

    [ObservableProperty]
    string gameOrgLogoUrl;

    /// <summary>
    /// The page that owns this view model. LoadPageAsync calls it without a null check, so it must
    /// be assigned before the page loads.
    /// </summary>
    public ManageGamePage ViewManager { get; set; }

    protected CalendarService CalendarService { get; }

    protected LocationService LocationService { get; }

    protected TeamService TeamService { get; }

    protected SETeamsRefitProviderService TeamsProvider { get; }

    protected SECalendarRefitProviderServices CalendarProvider { get; }

    public GenericDateTimeViewItem StartDateTimeViewItem { get; set; }

    public GenericTimeZoneViewItem TimeZoneViewItem { get; set; }

    public GenericInfoViewItem ChooseLocationViewItem { get; set; }

    public GenericEntryViewItem UniformViewItem { get; set; }

    public GenericEntryViewItem TeamNotesViewItem { get; set; }

    public GenericGameStatusViewItem GameStatusViewItem { get; set; }

    public GenericDeleteItemCellViewItem DeleteGameViewItem { get; set; }

    public Venue Venue { get; set; }

    public Services.Models.SubVenue Subvenue { get; set; }

    public Event Event { get; set; }

    public DateTime SelectedDate { get; set; }

    /// <summary>
    /// Set in InitializeViewItems to three quarters of the screen height in device-independent
    /// units. The collection height below is 60 less.
    /// </summary>
    public double TimeZoneBottomViewHeight { get; set; }

    public double TimeZoneBottomCollectionViewHeight { get; set; }

    public string TimeZoneBottomViewHeader { get; set; }


    /// <summary>
    /// API time zone list loaded in LoadPageAsync. It is shared by the time-zone picker, by the
    /// start time conversion in CreateGameRequest and by the conversion of an existing event's
    /// times in UpdateItems.
    /// </summary>
    protected List<SETimeZone> seTimeZones = new List<SETimeZone>();

    /// <summary>
    /// Every dependency is required, and a null argument throws ArgumentNullException. The view
    /// items are built here so they exist before LoadPageAsync and UpdateItems touch them.
    /// </summary>
    public ManageGameViewModel(
        CalendarService calendarService,
        LocationService locationService,
        SECalendarRefitProviderServices calendarProvider,
        TeamService teamService,
        SETeamsRefitProviderService teamsProvider)
    {
        CalendarService = calendarService ?? throw new ArgumentNullException(nameof(calendarService));
        LocationService = locationService ?? throw new ArgumentNullException(nameof(locationService));
        CalendarProvider = calendarProvider ?? throw new ArgumentNullException(nameof(calendarProvider));
        TeamService = teamService ?? throw new ArgumentNullException(nameof(teamService));
        TeamsProvider = teamsProvider ?? throw new ArgumentNullException(nameof(teamsProvider));

        InitializeViewItems();
    }

    protected async override Task LoadPageAsync(BaseViewModel<NullDataReloadOptions>.PageLoadArgs loadArgs)
    {
        // The Event query property is null when a new game is being created.
        IsEditGame = Event != null;
        // The && short-circuits, so Event.IsAffiliated is read only when Event is not null.
        CanDeleteGame = IsEditGame && !Event.IsAffiliated;
        DeleteGameViewItem.IsVisible = CanDeleteGame;

        seTimeZones = await CalendarService.GetTimeZonesAsync(false);

        var items = BuildTimeZoneList(seTimeZones);
        TimeZonesViewItems = new ObservableCollection<ViewItem>(items);

        // Opponents must be loaded before UpdateItems, because OpponentSelected looks up the
        // event's opponent in OpponentOptions.
        await LoadOpponentsAsync();

        // In create mode Event is null here.
        ViewManager.UpdateTitle(Event);
        UpdateItems();
    }

    protected virtual void InitializeViewItems()
    {
        // Pixel height divided by density gives device-independent units. For example, 2340 px at
        // density 3 gives 780, a sheet of 585 and a collection of 525.
        double height = DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density;
        TimeZoneBottomViewHeight = height * 0.75;
        TimeZoneBottomCollectionViewHeight = TimeZoneBottomViewHeight - 60;
        TimeZoneBottomViewHeader = AppResourceManager["TimeZone"].ToString();

        StartDateTimeViewItem = new GenericDateTimeViewItem {Title = AppResourceManager["Starts"].ToString()};
        // The default start is today's date with the time set to the next whole hour, so 14:20
        // gives 15:00. After 23:00 the hour wraps to 0, which gives midnight on the current date.
        var nowPlusHour = DateTime.Now.AddHours(1);
        StartDateTimeViewItem.DateTime = DateTime.Now;
        StartDateTimeViewItem.DateTimeSpan = new TimeSpan(nowPlusHour.Hour, 0, 0);

        // Tapping the row runs ShowTimeZoneList, which opens the bottom sheet built from
        // TimeZonesViewItems.
        TimeZoneViewItem = new GenericTimeZoneViewItem
        {
            Title = AppResourceManager["TimeZone"].ToString(),
            RightImageSource = ImageSource.FromFile(ImageResourceManager.ChevronUpDown),
            Action = ShowTimeZoneList,
        };

        ChooseLocationViewItem = new GenericInfoViewItem
        {
            Title = AppResourceManager["ChooseLocation"].ToString(),
            RightImageSource = ImageSource.FromFile(ImageResourceManager.Position),
            Action = ShowLocationSearch
        };

        UniformViewItem = new GenericEntryViewItem
        {
            Title = AppResourceManager["Uniform"].ToString(),
            Placeholder = AppResourceManager["Uniform"].ToString()
        };

        TeamNotesViewItem = new GenericEntryViewItem
        {
            Title = AppResourceManager["TeamNotes"].ToString(),
            Placeholder = AppResourceManager["TeamNotes"].ToString()
        };

        // A new game starts as Scheduled. In edit mode UpdateItems overwrites this with the
        // event's status.
        GameStatusViewItem = new GenericGameStatusViewItem
        {
            GameStatus = EventGameStatus.Scheduled,
            Title = "Status",
            Info = EventGameStatus.Scheduled.GameStatusFormattedString(),
            RightImageSource = ImageSource.FromFile(ImageResourceManager.ChevronUpDown),
            Action = ShowGameStatusList,
            
        };

        // Stays hidden until LoadPageAsync knows whether deletion is allowed.
        DeleteGameViewItem = new GenericDeleteItemCellViewItem
        {
            IsVisible = false,
            Title = AppResources.DeleteGame,
            Action = DeleteGame
        };

        // These give both selections an object before the user picks anything. IsDataValid reads
        // SelectedDuration.Minutes without a null check when the time is shown.
        SelectedDuration = new DurationOption();
        SelectedOpponent = new TeamSelector();
    }

    /// <summary>
    /// The selection is replaced with a new object rather than changed in place, so the property
    /// raises a change notification. SelectOption marks the matching list entry.
    /// </summary>
    public void DurationSelected(int minutes)
    {
        SelectedDuration = new DurationOption { Minutes = minutes };
        DurationOptions.SelectOption(minutes);
    }

    /// <summary>
    /// Returns the start time to send to the API. With a system TimeZoneInfo, the value is treated
    /// as wall-clock time in that zone and converted to UTC. Otherwise the selected zone is looked
    /// up in the API list and its Offset string is added.
    /// </summary>
    protected DateTime GetDateTimeInAPITimeZone(TimeZoneInfo timezone, DateTime dateTime, List<SETimeZone> seTimeZones)
    {
        if (timezone is not null)
        {
            // The value built in CreateGameRequest from date parts has Unspecified kind, which
            // DateTimeOffset accepts with any offset. For example, 18:00 at an offset of -05:00
            // becomes 23:00 UTC.
            var offset = new DateTimeOffset(dateTime, timezone.GetUtcOffset(dateTime));
            dateTime = offset.ToUniversalTime().DateTime;
        }
        else
        {
            // The API zone is matched by identifier or by name, ignoring case.
            var apiTimeZone = TimeZoneViewItem?.TimeZone is null ? null : seTimeZones?.FirstOrDefault(x => 
                x.Identifier.EqualsIgnoreCase(TimeZoneViewItem.TimeZone.Identifier) ||
                x.Name.EqualsIgnoreCase(TimeZoneViewItem.TimeZone.Name));
            // For example, an Offset of "05:00" turns 18:00 into 23:00. If no zone matches or the
            // offset does not parse, the time is returned unchanged.
            if (apiTimeZone is not null && TimeSpan.TryParse(apiTimeZone.Offset, out TimeSpan offset))
            {
                dateTime = dateTime.Add(offset);
            }
        }

        return dateTime;
    }

    /// <summary>
    /// Collects the whole form into one request; it is used by both CreateGameAsync and
    /// EditGameAsync.
    /// </summary>
    protected virtual GameRequest CreateGameRequest()
    {
        TimeZoneInfo timeZone = null;
        // TryFindSystemTimeZoneById leaves timeZone null for an id the system does not know, so
        // GetDateTimeInAPITimeZone falls back to the API offset.
        string timeZoneId = TimeZoneViewItem?.TimeZone?.Identifier;
        if (!string.IsNullOrEmpty(timeZoneId))
            TimeZoneInfo.TryFindSystemTimeZoneById(timeZoneId, out timeZone);

        // The date comes from DateTime and the time of day from DateTimeSpan. For example, a
        // picked date plus a 15:00 span gives 15:00 on that date.
        DateTime startDate = new(StartDateTimeViewItem.DateTime.Year, StartDateTimeViewItem.DateTime.Month, StartDateTimeViewItem.DateTime.Day, 0, 0, 0);
        startDate = startDate.Add(StartDateTimeViewItem.DateTimeSpan);

        startDate = GetDateTimeInAPITimeZone(timeZone, startDate, seTimeZones);

        // The game's own status code is used for GameDetails, with "scheduled" when the status
        // item is missing.
        string eventStatus = GameStatusViewItem?.GameStatus.EventGameStatusCode() ?? "scheduled";

        // The event-level status keeps the existing event's Status when it is known. A new game,
        // or one with an unknown status, gets "scheduled".
        var status = Event?.EventStatus != null && Event?.EventStatus != EventStatus.Uknown 
            ? Event?.Status
            : "scheduled";

        // End is start plus the chosen minutes; when the time is TBD the duration is 0, so end
        // equals start. A venue chosen in this session takes precedence over the location already
        // stored on the event.
        return new GameRequest
        {
            WithNotification = NotifyTeam,
            TbdTime = HideTime,
            StartDateTime = startDate,
            EndDateTime = startDate.AddMinutes(SelectedDuration?.Minutes ?? 0),
            LocalTimezone = this.TimeZoneViewItem?.TimeZone?.Identifier ?? string.Empty,
            InitialStartDateTime = startDate,
            Type = "game",
            Status = status,
            LocationAddress = Venue?.Address?.ShortAddress() ?? Event?.LocationAddress ?? string.Empty,
            LocationDescription = Subvenue?.Name ?? Event?.LocationDescription ?? string.Empty,
            LocationName = Venue?.Name ?? Event?.LocationName ?? string.Empty,
            VenueId = Venue?.Id.ToString() ?? string.Empty,
            SubvenueId = Subvenue?.Id.ToString() ?? string.Empty,
            GameDetails = new GameDetailRequest
            {
                Team1 = new TeamScoreRequest
                {
                    Id = this.Team?.Id ?? string.Empty,
                    IsHomeTeam = IsHome
                },
                Team2 = new TeamScoreRequest
                {
                    Id = SelectedOpponent?.Team?.Id ?? string.Empty,
                    IsHomeTeam = !IsHome
                },
                Status = eventStatus
            },
            Principals = new List<Principal>
            {
                new Principal 
                {
                    // The team's principal carries its uniform, its private notes (both trimmed)
                    // and its arrival time in minutes.
                    id = this.Team?.Id ?? string.Empty,
                    Type = "team",
                    ExtendedAttributes = new ExtendedAttributes 
                    {
                        Uniform = UniformViewItem?.Value?.Trim() ?? string.Empty,
                        PrivateNotes = TeamNotesViewItem?.Value?.Trim() ?? string.Empty,
                        ArrivalTime = SelectedArrivalTime?.Minutes ?? 0,
                    },
                    Team = this.Team
                }
            }
        };
    }

    /// <summary>
    /// Returns false after showing an alert when the time is set but no positive duration has been
    /// chosen. When the time is TBD, a non-positive duration is set to 0.
    /// </summary>
    protected virtual bool IsDataValid()
    {
        if (!HideTime && SelectedDuration.Minutes <= 0)
        {
            AlertUtil.DisplayTitleMessageAlert("Info", "Game duration is required.");
            return false;
        }

        if (HideTime && SelectedDuration?.Minutes <= 0)
        {
            SelectedDuration ??= new DurationOption();
            SelectedDuration.Minutes = 0;
        }

        return true;
    }

    /// <summary>
    /// A null result shows an alert and keeps the page open. Success broadcasts EventAddedMessage
    /// to listeners and goes back, and any exception goes to HandleError.
    /// </summary>
    [RelayCommand]
    public virtual async Task CreateGameAsync()
    {
        if (!IsDataValid()) return;

        IsLoading = true;

        try
        {
            var gameRequest = CreateGameRequest();
            Event createdEvent = await CalendarProvider.CreateGameAsync(Team.Id, gameRequest);
            if (createdEvent is null)
            {
                Alerts.DisplayAlert(AppResources.SomethingWentWrong);
                IsLoading = false;
                return;
            }

            WeakReferenceMessenger.Default.Send(new EventAddedMessage(createdEvent));
            Navigation.NavigateBack();
        }
        catch (Exception e)
        {
            HandleError(e);
        }

        IsLoading = false;
    }

    /// <summary>
    /// Replaces Event with the server's response and puts the full Team object back on this team's
    /// principal before broadcasting EventChangedMessage.
    /// </summary>
    [RelayCommand]
    public virtual async Task EditGameAsync()
    {
        if (!IsDataValid()) return;

        IsLoading = true;

        try
        {
            var gameRequest = CreateGameRequest();
            this.Event = await CalendarProvider.UpdateGameAsync(Team.Id, Event.Id, gameRequest);

            var principal = this.Event?.Principals?.FirstOrDefault(x => x.id == this.Team.Id);
            if (principal is not null)
            {
                principal.Team = this.Team;
            }

            WeakReferenceMessenger.Default.Send(new EventChangedMessage(this.Event));
        }
        catch (Exception e)
        {
            HandleError(e);
        }

        // Runs even after an error. In that case Event still holds the event from before the
        // update.
        Navigation.NavigateBack(EventDetailsQueryProperty.Create(Event));
        IsLoading = false;
    }

    /// <summary>
    /// The delete row's action is synchronous, so the confirmation is awaited inside Task.Run. Only
    /// after the user confirms is the game deleted, EventDeletedMessage sent and navigation moved
    /// up two levels.
    /// </summary>
    public virtual void DeleteGame(ViewItem viewItem)
    {
        Task.Run(async () =>
        {
	        var result = await Alerts.DisplayActionAlertAsync(AppResources.DeleteGame, AppResources.DeleteGameMessage, AppResources.Delete);
	        if (result)
	        {
		        ExecuteTaskWithLoading(async () =>
		        {
			        await CalendarProvider.DeleteGameAsync(Team.Id, Event.Id);
			        WeakReferenceMessenger.Default.Send(new EventDeletedMessage(Event));
			        Navigation.NavigateBack(null, "../../");
		        });
	        }
        });
    }

    /// <summary>
    /// For example, 30 gives 30 minutes with the "early" text, and 0 gives 0 with no text. The
    /// matching list entry is marked selected.
    /// </summary>
    public void ArrivalTimeSelected(int minutes)
    {
        var postText = minutes > 0 ? AppResources._early : string.Empty;
        SelectedArrivalTime = new DurationOption()
        {
            Minutes = minutes,
            PostText = postText
        };

        ArrivalTimeOptions.SelectOption(minutes);
    }

    /// <summary>
    /// A blank id leaves the current opponent. Otherwise the old choice is unmarked and the option
    /// with that team id is marked; an unknown id leaves SelectedOpponent null.
    /// </summary>
    [RelayCommand]
    void OpponentSelected(string teamId)
    {
        if (!string.IsNullOrWhiteSpace(teamId))
        {
            if (SelectedOpponent != null) SelectedOpponent.IsSelected = false;
            SelectedOpponent = OpponentOptions?.FirstOrDefault(x => x.Team.Id == teamId);
            if (SelectedOpponent != null) SelectedOpponent.IsSelected = true;
        }
    }

    /// <summary>
    /// Creates the opponent through the provider and appends it to the list on the main thread,
    /// creating the list if it is missing. The new opponent is not selected.
    /// </summary>
    public virtual void AddOpponent(string teamName)
    {
        ExecuteTaskWithLoading(async () =>
        {
            var newOpponent = await TeamsProvider.CreateOpponentAsync(Team.Id, teamName);
            var newOpponentOption = new TeamSelector()
            {
                Team = newOpponent,
                IsSelected = false,
                TeamName = newOpponent.Name,
            };

            await MainThread.InvokeOnMainThreadAsync(() =>
            {
                OpponentOptions ??= new ObservableCollection<TeamSelector>();
                OpponentOptions.Add(newOpponentOption);
            });
        });
    }

    /// <summary>
    /// Toggles TBD. Turning it on unmarks the current opponent and puts a "TBD" placeholder in its
    /// place; turning it off leaves no opponent selected.
    /// </summary>
    [RelayCommand]
    void OpponentTBDChanged()
    {
        OpponentTBD = !OpponentTBD;

        if (OpponentTBD)
        {
            if (SelectedOpponent != null) SelectedOpponent.IsSelected = false;
            SelectedOpponent = new TeamSelector()
            {
                TeamName = "TBD"
            };
        }
        else
        {
            SelectedOpponent = null;
        }
    }

    /// <summary>
    /// Keeps the picker's time field hidden while the time is TBD.
    /// </summary>
    [RelayCommand]
    void TimeTBDChanged()
    {
        HideTime = !HideTime;
        StartDateTimeViewItem.ShowTime = !HideTime;
    }

    [RelayCommand]
    void NotifyTeamChanged()
    {
        NotifyTeam = !NotifyTeam;
    }

    /// <summary>
    /// Only one status option stays marked: the first marked one is cleared before the new one is
    /// set. A null argument only closes the sheet.
    /// </summary>
    [RelayCommand]
    void GameStatusChanged(SelectorGameStatus gameStatus)
    {
        if (gameStatus is not null)
        {
            var status = GameStatusOptions?.FirstOrDefault(x => x.IsSelected);
            if (status is not null)
            {
                status.IsSelected = false;
            }

            gameStatus.IsSelected = true;
            GameStatusViewItem.GameStatus = gameStatus.Value;
            GameStatusViewItem.Info = gameStatus.Value.GameStatusFormattedString();
        }

        ViewManager?.CloseGameStatusBottomView();
    }

    [RelayCommand]
    void SelectLocation()
    {
        ShowLocationSearch(null);
    }

    /// <summary>
    /// The search page receives the team's organisation id, or else the event's OrgId. Navigation
    /// is posted to the main thread.
    /// </summary>
    protected virtual void ShowLocationSearch(ViewItem location)
    {
        MainThread.BeginInvokeOnMainThread(() => 
        {
            Navigation.NavigateTo(
                Common.Routes.Instance.LocationSearchRoute,
                Features.Schedules.ManageEvents.LocationSearchQueryProperty.Create(Team?.OrgDetails?.Id ?? Event?.OrgId),
                true);
        });
    }

    /// <summary>
    /// Opponents belong to the event's Team1 when editing, and otherwise to the current team. With
    /// no id the list is left as it is, and a null result gives an empty list.
    /// </summary>
    protected virtual async Task LoadOpponentsAsync()
    {
        string teamId = Event?.GameDetails?.Team1?.Id ?? this.Team?.Id;
        if (teamId is null) return;

        var opponents = await TeamsProvider.GetOpponentsAsync(teamId);
        var options = (opponents ?? new()).Select(x => new TeamSelector
        {
             Team = x,
             IsSelected = false,
             TeamName = x.Name
        });
        OpponentOptions = new ObservableCollection<TeamSelector>(options);
    }

    /// <summary>
    /// Builds the picker list. The US short list comes first, then a "United States and Canada"
    /// header with every US and CA zone sorted by display name, then a "More" header with the
    /// remaining zones. With no US or CA zones, all zones follow the short list without headers,
    /// and null or empty input gives an empty list.
    /// </summary>
    protected virtual List<ViewItem> BuildTimeZoneList(List<SETimeZone> timeZones)
    {
        if (timeZones?.Count > 0)
        {
            var usTimeZonesShortList = timeZones.GetUSTimeZoneShortList();
            var timezoneViewItems = new List<ViewItem>();
            if (usTimeZonesShortList?.Count > 0)
            {
                timezoneViewItems.AddRange(usTimeZonesShortList.Select(timeZone => new TimeZoneViewItem 
                { 
                    Value = timeZone, 
                    ItemSelectedAction = TimeZoneSelected
                }));
            }

            var restUsTimeZones = timeZones.Where(x => x.CountryCode != null && (x.CountryCode.Equals("US") || x.CountryCode.Equals("CA"))).OrderBy(x => x.DisplayName)?.ToList() ?? new List<SETimeZone>();
            var restTimeZones = timeZones.Except(restUsTimeZones)?.ToList() ?? new List<SETimeZone>();

            if (restUsTimeZones?.Count > 0)
            {
                timezoneViewItems.Add(new TimeZoneHeader { Title = AppResourceManager["UnitedStatesandCanada"].ToString() });
                timezoneViewItems.AddRange(restUsTimeZones.Select(timeZone => new TimeZoneViewItem
                {
                    Value = timeZone,
                    ItemSelectedAction = TimeZoneSelected
                }));
                if (restTimeZones?.Count > 0)
                {
                    timezoneViewItems.Add(new TimeZoneHeader { Title = AppResourceManager["More"].ToString() });
                    timezoneViewItems.AddRange(restTimeZones.Select(timeZone => new TimeZoneViewItem
                    {
                        Value = timeZone,
                        ItemSelectedAction = TimeZoneSelected
                    }));
                }
            }
            else
            {
                timezoneViewItems.AddRange(timeZones.Select(timeZone => new TimeZoneViewItem
                {
                    Value = timeZone,
                    ItemSelectedAction = TimeZoneSelected
                }));
            }

            return timezoneViewItems;
        }

        return new List<ViewItem>();
    }

    /// <summary>
    /// Marks the current zone in the list before the sheet opens.
    /// </summary>
    protected virtual void ShowTimeZoneList(ViewItem timeZone)
    {
        EventExtensions.UpdateSelectedTimeZoneItem(TimeZonesViewItems, TimeZoneViewItem?.TimeZone?.Identifier);
        ViewManager?.ShowTimeZoneBottomView();
    }

    protected virtual void ShowGameStatusList(ViewItem timeZone)
    {
        ViewManager?.ShowGameStatusBottomView();
    }

    /// <summary>
    /// Stores the chosen API zone and shows its display name. CreateGameRequest reads the zone
    /// later.
    /// </summary>
    protected virtual void TimeZoneSelected(SETimeZone timeZone)
    {
        TimeZoneViewItem.TimeZone = timeZone;
        TimeZoneViewItem.Info = timeZone?.DisplayName;

        ViewManager?.DismissTimeZoneBottomView();
    }

    /// <summary>
    /// A venue chosen through search takes precedence, with the subvenue name as details. Otherwise
    /// the existing event's stored location is shown, and with neither, the fields are left as they
    /// are.
    /// </summary>
    public virtual void UpdateLocationItems()
    {
        if (Venue != null)
        {
            ShowLocationDetails = true;
            LocationName = Venue.Name;
            LocationAddress = Venue.Address.ShortAddress();

            if (Subvenue != null)
            {
                LocationDetails = Subvenue.Name;
            }
            else
            {
                LocationDetails = string.Empty;
            };
        }
        else if (Event != null)
        {
            ShowLocationDetails = true;
            LocationName = Event?.LocationName ?? string.Empty;
            LocationAddress = Event?.LocationAddress ?? string.Empty; 
            LocationDetails = Event?.LocationDescription ?? string.Empty;
        }
    }

    /// <summary>
    /// Clears the team before leaving the page.
    /// </summary>
    [RelayCommand]
    void NavigateBack()
    {
        this.Team = null;
        Navigation.NavigateBack();
    }

    /// <summary>
    /// In edit mode, fills every field from Event, converting its times with seTimeZones. In create
    /// mode, it preselects the device's zone and uses SelectedDate.
    /// </summary>
    protected virtual void UpdateItems()
    {
        if (IsEditGame)
        {
            // A missing status falls back to the enum's default value, and the matching option is
            // then marked.
            GameStatusViewItem.GameStatus = Event?.GameDetails?.GameStatus ?? default;
            GameStatusViewItem.Info = GameStatusViewItem.GameStatus.GameStatusFormattedString();

            var gameStatus = GameStatusOptions.FirstOrDefault(x => x.Value == GameStatusViewItem.GameStatus);
            if (gameStatus is not null)
            {
                gameStatus.IsSelected = true;
            }

            // The start is shown in the event's zone, and the picker gets its date plus its hour
            // and minute.
            var startDateTimeLocal = Event?.StartDateTimeInTimeZone(seTimeZones);
            StartDateTimeViewItem.DateTime = startDateTimeLocal.Value;
            StartDateTimeViewItem.DateTimeSpan = new TimeSpan(startDateTimeLocal.Value.Hour, startDateTimeLocal.Value.Minute, 0);

            // If timezone is null assume it's local timezone and set it in event as local timezone
            Event.LocalTimezone ??= TimeZoneInfo.Local.Id;
            // The zone is matched by identifier or by display name, so a name stored as
            // LocalTimezone also selects a row.
            if (!string.IsNullOrWhiteSpace(Event?.LocalTimezone))
            {
                var apiTimeZone = TimeZonesViewItems?.OfType<TimeZoneViewItem>()?.FirstOrDefault(x =>
                    x.Value?.Identifier.EqualsIgnoreCase(Event.LocalTimezone) == true ||
                    x.Value?.DisplayName.EqualsIgnoreCase(Event.LocalTimezone) == true);
                if (apiTimeZone is not null)
                {
                    apiTimeZone.Selected = true;
                    TimeZoneViewItem.TimeZone = apiTimeZone.Value;
                    TimeZoneViewItem.Info = apiTimeZone.Value?.DisplayName;
                }
            }

            // Kept as the inverse of HideTime, as TimeTBDChanged does.
            HideTime = Event.TbdTime;
            StartDateTimeViewItem.ShowTime = !HideTime;

            // Duration comes from the converted end minus the converted start; for example, 18:00
            // to 19:30 gives 90 minutes.
            var endDateTimeLocal = Event.EndDateTimeInTimeZone(seTimeZones);
            var duration = endDateTimeLocal - startDateTimeLocal;
            int minutes = (int)duration.Value.TotalMinutes;
            DurationSelected(minutes);

            var homeTeam = Event.GameDetails?.Team1;
            var awayTeam = Event.GameDetails?.Team2;
            // Team2 is treated as the opponent, and Team1's IsHomeTeam flag sets IsHome.
            OpponentSelected(awayTeam?.Id);
            UpdateLocationItems();

            IsHome = homeTeam.IsHomeTeam;

            int arrivalTime = Event?.GameArrivalTime() ?? 0;
            ArrivalTimeSelected(arrivalTime);

            if (UniformViewItem is not null)
            {
                string uniform = Event?.GetTeamUniform() ?? string.Empty;
                UniformViewItem.Value = uniform;
            }

            if (TeamNotesViewItem is not null)
            {
                string notes = Event?.GetTeamPrivateNotes() ?? string.Empty;
                TeamNotesViewItem.Value = notes;
            }

            // For affiliated games the summary shows "Today, MMMM dd" for today's date and "dddd,
            // MMMM dd" otherwise.
            IsAffiliatedGame = Event.IsAffiliated;
            if (Event.IsAffiliated)
            {
                GameOrgInitials = Event.ScheduledBy?.OrgName?.GetInitials();
                GameOrgLogoUrl = Event.ScheduledBy?.OrgLogoUrl;

                GameTitle = Event.EventTitle();
                GameScheduledBy = string.Format(AppResources.ScheduledBy, Event?.ScheduledBy?.OrgName);
                GameTime = Event.EventTimeFormatted();

                var dateStartTimeInTimeZone = Event.StartDateTimeInTimeZone(seTimeZones);
                if (dateStartTimeInTimeZone != null)
                {
                    GameDate = dateStartTimeInTimeZone.Value.IsToday() ? $"{AppResources.Today}, {dateStartTimeInTimeZone:MMMM dd}" : $"{dateStartTimeInTimeZone:dddd, MMMM dd}";
                }

                // The stored location is shown only when the event has an address. Otherwise the
                // name reads TBD and the details are cleared.
                if (!string.IsNullOrEmpty(Event.LocationAddress))
                {
                    GameLocationName = Event.LocationName;
                    GameLocationDetails = Event.LocationAddress;
                    GameLocationDescription = Event.LocationDescription;
                }
                else
                {
                    GameLocationName = AppResources.Tbd;
                    GameLocationDetails = null;
                }
            }
        }
        else
        {
            var deviceTimezoneCode = CalendarService.GetTimeZoneCode(TimeZoneInfo.Local.Id);
            // The device zone is selected only when no zone has been chosen yet, matched by
            // identifier or display name.
            var apiTimeZone = TimeZonesViewItems?.OfType<TimeZoneViewItem>()?.FirstOrDefault(x => x.Value?.Identifier.EqualsIgnoreCase(TimeZoneInfo.Local.Id) == true ||
                                x.Value?.DisplayName.EqualsIgnoreCase(TimeZoneInfo.Local.Id) == true);
            if (apiTimeZone is not null && TimeZoneViewItem.TimeZone == null)
            {
                apiTimeZone.Selected = true;
                TimeZoneViewItem.TimeZone = apiTimeZone.Value;
                TimeZoneViewItem.Info = apiTimeZone.Value.DisplayName;
            }

            // The date comes from the SelectedDate query property. The time keeps the next-hour
            // default from InitializeViewItems.
            StartDateTimeViewItem.DateTime = SelectedDate;
        }
    }
}
