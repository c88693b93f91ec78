/*
 * Backs the create-and-edit event screen. It builds the form rows, fills them from the navigated
 * event or from defaults, and turns them into single or recurring event requests for the calendar
 * provider. LoadPageAsync loads the time zone list and any event series, resets the committed
 * Frequency and only then calls UpdateItems, so navigation must already have set Event, Venue and
 * SelectedDate. The time zone, status and repeat bottom sheets edit shared fields such as the
 * WeekDay flags, SelectedFrequency and EndsFrequency, and SaveFrequency commits those into
 * Frequency. Saving and deleting run off the UI thread, ask how to treat recurring occurrences,
 * call the provider, broadcast results through WeakReferenceMessenger and navigate back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using LanvaNix._Common;
using LanvaNix._Common.Cells.Models;
using LanvaNix._Common.Utils;
using LanvaNix.Common;
using LanvaNix.ExtensionMethods;
using LanvaNix.Features.Schedules.ManageEvents;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.Model;
using LanvaNix.Services.Models;

namespace LanvaNix.Features
{
    [QueryProperty(nameof(Team), "TSTeam")]
    [QueryProperty(nameof(Venue), "Venue")]
    [QueryProperty(nameof(Subvenue), "SubVenue")]
    [QueryProperty(nameof(Event), "Event")]
    [QueryProperty(nameof(SelectedDate), "SelectedDate")]
    public partial class ManageEventViewModel : BaseViewModel
    {
        /// <summary>
        /// Page that shows sheets, toggles cells and updates the title. LoadPageAsync and
        /// UpdateItems call it without a null check, so it must be assigned before the page loads;
        /// the change handlers use null-conditional calls and tolerate its absence.
        /// </summary>
        public ManageEventPage ViewManager { get; set; }

        /// <summary>
        /// Filled from the "TSTeam" query key. New events and series are created under Team.Id, and
        /// its organisation id scopes the location search.
        /// </summary>
        public TSTeam Team { get; set; }
        public Venue Venue { get; set; }
        public SubVenue Subvenue { get; set; }
        /// <summary>
        /// Event being edited, or null when creating a new one. That null check picks between the
        /// new-event and edit paths in UpdateItems, CreateEventAsync and LoadPageAsync.
        /// </summary>
        public Event Event { get; set; }
        /// <summary>
        /// Series the edited event belongs to, loaded in LoadPageAsync only when the event has a
        /// series id. Its presence decides whether saving and deleting first ask about this
        /// occurrence versus following ones.
        /// </summary>
        public SerieEvent EventSerie { get; set; }
        /// <summary>
        /// Date from the "SelectedDate" query key; for a new event UpdateItems copies it into the
        /// start date row.
        /// </summary>
        public DateTime SelectedDate { get; set; }
        /// <summary>
        /// Time zones returned by CalendarService. They are used to convert stored event times into
        /// the event's zone, and to supply a fallback offset when the system has no matching
        /// TimeZoneInfo.
        /// </summary>
        public List<SETimeZone> SETimeZones { get; set; } = new List<SETimeZone>();

        protected CalendarService CalendarService { get; }
        protected LocationService LocationService { get; }
        protected TeamService TeamService { get; }
        protected SECalendarRefitProviderServices CalendarProvider { get; }


        [ObservableProperty]
        private bool isEditingEvent;

        /// <summary>
        /// Rows for the time zone sheet, built by BuildTimeZoneList. UpdateItems searches it by
        /// identifier, so it must be filled before UpdateItems runs.
        /// </summary>
        [ObservableProperty]
        private ObservableCollection<ViewItem> timeZonesViewItems;

        /// <summary>
        /// Its Active value is sent as WithNotification; UpdateItems switches it off when an
        /// existing event is edited.
        /// </summary>
        public GenericRadioButtonViewItem NotifyTeamViewItem { get; set; }
        public GenericEntryViewItem EventNameViewItem { get; set; }
        public GenericRadioButtonViewItem AllDayViewItem { get; set; }
        public GenericRadioButtonViewItem TimeTBDViewItem { get; set; }
        /// <summary>
        /// Holds the chosen date in DateTime and the start time of day in DateTimeSpan; save code
        /// combines the two.
        /// </summary>
        public GenericDateTimeViewItem StartDateTimeViewItem { get; set; }
        /// <summary>
        /// Built with ShowDate off, so only its DateTimeSpan counts: at save time the end time is
        /// added to the start row's date.
        /// </summary>
        public GenericDateTimeViewItem EndDateTimeViewItem { get; set; }
        public GenericTimeZoneViewItem TimeZoneViewItem { get; set; }
        public GenericPickerViewItem FrequencyViewItem { get; set; }
        public GenericInfoViewItem ChooseLocationViewItem { get; set; }
        public GenericEventStatusViewItem EventStatusViewItem { get; set; }
        public GenericDeleteItemCellViewItem DeleteItemCellViewItem { get; set; }
        public GenericEntryViewItem DescriptionViewItem { get; set; }

        /// <summary>
        /// Heights in device-independent units, computed once in the constructor from the main
        /// display.
        /// </summary>
        public double TimeZoneBottomViewHeight { get; set; }
        public double TimeZoneBottomCollectionViewHeight { get; set; }
        public string TimeZoneBottomViewHeader { get; set; }

        /// <summary>
        /// Display strings whose order must match the numeric values of Frequency.Repeats.
        /// ShowFrequencySelection indexes this list with (int)Frequency.Repeat, and SaveFrequency
        /// casts the selected index back to Repeats.
        /// </summary>
        public List<string> FrequencyList { get; set; }
        public double FrequencyBottomViewHeight { get; set; }
        public string FrequencyBottomViewHeader { get; set; }

        /// <summary>
        /// Option picked in the repeat sheet; SaveFrequency commits it to Frequency only after
        /// validation passes.
        /// </summary>
        [ObservableProperty]
        private string selectedFrequency;

        /// <summary>
        /// Two monthly options rebuilt from the start date: index 0 repeats on the same day of the
        /// month, index 1 on the same weekday occurrence. These indexes are cast to and from
        /// Frequency.Monthly.
        /// </summary>
        [ObservableProperty]
        private ObservableCollection<string> monthDaysList;

        [ObservableProperty]
        private string selectedMonthDay;

        /// <summary>
        /// Recurrence that has been committed and is used when saving. LoadPageAsync resets it to
        /// Never before UpdateItems decodes any series into it, and SaveFrequency replaces it with
        /// a new instance.
        /// </summary>
        public Frequency Frequency;

        /// <summary>
        /// WeekDay01 through WeekDay07 hold the repeat sheet's day toggles, Monday through Sunday.
        /// UpdateItems and CreateEventAsync read them in that order from and into the series Day
        /// flags.
        /// </summary>
        [ObservableProperty]
        private bool weekDay01;

        [ObservableProperty]
        private bool weekDay02;

        [ObservableProperty]
        private bool weekDay03;

        [ObservableProperty]
        private bool weekDay04;

        [ObservableProperty]
        private bool weekDay05;

        [ObservableProperty]
        private bool weekDay06;

        /// <summary>
        /// Sunday flag. In Frequency.WeekDays arrays it sits at index 0, so those arrays follow the
        /// Sunday-first order of DayOfWeek and of the culture's day name arrays.
        /// </summary>
        [ObservableProperty]
        private bool weekDay07;

        /// <summary>
        /// Last repeat date shown in the repeat sheet. UpdatedFrecuencyEndDate sets a default for
        /// it from the start date, and SaveFrequency copies it into Frequency.End.
        /// </summary>
        [ObservableProperty]
        private DateTime endsFrequency;

        /// <summary>
        /// Raised by IsFrecuencyDataValid when a weekly kind has no day checked, and cleared on the
        /// next check that passes.
        /// </summary>
        [ObservableProperty]    
        private bool weekDaysInvalid;

        ICommand createEventCommand;
        /// <summary>
        /// Created on first access and then reused, so bindings always get the same command
        /// instance.
        /// </summary>
        public ICommand CreateEventCommand => createEventCommand ?? (createEventCommand = new Command(CreateEvent));

        /// <summary>
        /// Choices for the status sheet. Exactly one is expected to have IsSelected set, which
        /// EventStatusChanged enforces by clearing the previous selection.
        /// </summary>
        [ObservableProperty]
        private ObservableCollection<SelectorEventStatus> eventStatusOptions = new ObservableCollection<SelectorEventStatus>()
        {
            new SelectorEventStatus() { Value = EventStatus.Scheduled },
            new SelectorEventStatus() { Value = EventStatus.Postponed },
            new SelectorEventStatus() { Value = EventStatus.Cancelled }
        };

        /// <summary>
        /// LocationName, LocationAddress and LocationDetails mirror the location cell. Recurring
        /// saves and the detach-one-occurrence path send these values directly.
        /// </summary>
        [ObservableProperty]
        private string locationName;

        [ObservableProperty]
        private string locationAddress;

        [ObservableProperty]
        private string locationDetails;

        /// <summary>
        /// True when neither a chosen venue nor a stored event location exists; UpdateLocationItems
        /// pushes it to the page as the visibility of the empty location cell.
        /// </summary>
        [ObservableProperty]
        private bool showEmptyLocationCell;
        /// <summary>
        /// Lets StartDateTimeChanged skip recomputing the repeat end date once, on the first
        /// recurring change while an existing event is being edited, so the end date loaded from
        /// the series is kept.
        /// </summary>
        bool firtsTime = true;

        /// <summary>
        /// Every service argument is required and throws ArgumentNullException when null. The form
        /// rows are created here, before any navigation data arrives, and LoadPageAsync fills them
        /// later.
        /// </summary>
        public ManageEventViewModel(CalendarService calendarService, LocationService locationService, SECalendarRefitProviderServices calendarProvider, TeamService teamService)
        {
            CalendarService = calendarService ?? throw new ArgumentNullException(nameof(calendarService));
            LocationService = locationService ?? throw new ArgumentNullException(nameof(locationService));
            CalendarProvider = calendarProvider ?? throw new ArgumentNullException(nameof(calendarProvider));
            TeamService = teamService ?? throw new ArgumentNullException(nameof(teamService));

            // Converts the display's pixel height to device-independent units. For example 2400 px
            // at density 3 gives 800, so the sheets get 600 and the time zone list 540 after the
            // 60-unit header allowance.
            var height = (DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density);

            TimeZoneBottomViewHeight = height * 0.75;
            TimeZoneBottomCollectionViewHeight = TimeZoneBottomViewHeight - 60;
            TimeZoneBottomViewHeader = AppResourceManager["TimeZone"].ToString();
            FrequencyBottomViewHeight = TimeZoneBottomViewHeight;
            FrequencyBottomViewHeader = AppResourceManager["Repeats"].ToString();

            ItemsInitialization();
        }

        /// <summary>
        /// Order matters here: time zones first, because UpdateItems looks them up; then the
        /// series, because UpdateItems decodes its recurrence; then the Frequency reset; and only
        /// then UpdateItems.
        /// </summary>
        protected override async Task LoadPageAsync(PageLoadArgs loadArgs)
        {
           // Replaces the whole list on every load; an empty or null result produces an empty row
           // collection.
           SETimeZones = await CalendarService.GetTimeZonesAsync(false);
            var items = BuildTimeZoneList(SETimeZones);
            TimeZonesViewItems = new ObservableCollection<ViewItem>(items);

            // Fetched only for events that carry a series id; otherwise EventSerie keeps whatever
            // value it already had.
            if (!string.IsNullOrWhiteSpace(Event?.EventSeriesId))
            {
                var response = await CalendarService.GetCalendarSerieEventByIdAsync(Event.EventTeam()?.Id, Event.EventSeriesId, false);
                EventSerie = response;
            }

            // Resets to Never on every load, so a recurrence saved in the sheet but not submitted
            // is discarded when the page reloads.
            Frequency = new Frequency() { Repeat = Features.Frequency.Repeats.Never };
            Title = Event == null ? AppResourceManager["NewEvent"].ToString() : AppResourceManager["EditEvent"].ToString();
            ViewManager.UpdateTitle(Event);
            // Runs after the title is set; the form now reflects Event, or defaults when Event is
            // null.
            UpdateItems();
        }

        /// <summary>
        /// Each row is wired to its handler here: switch changes, picker taps and the delete
        /// action. Rows are created inside a main-thread dispatch because they are UI-bound view
        /// items.
        /// </summary>
        public virtual void ItemsInitialization()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                NotifyTeamViewItem = new GenericRadioButtonViewItem()
                {
                    Title = AppResourceManager["NotifyTeam"].ToString(),
                };

                EventNameViewItem = new GenericEntryViewItem()
                {
                    Title = AppResourceManager["EventName"].ToString(),
                    Placeholder = AppResourceManager["EventName"].ToString(),
                    ShowMessageError = false,
                    MessageError = AppResourceManager["Valuerequired"].ToString(),
                };

                // Switching all-day hides the time-related rows through AllDayValueChanged.
                AllDayViewItem = new GenericRadioButtonViewItem()
                {
                    Title = AppResourceManager["AllDay"].ToString(),
                    ValueChangedAction = AllDayValueChanged
                };

                // Starts as Scheduled; UpdateItems overwrites the status and its text when
                // editing.
                EventStatusViewItem = new GenericEventStatusViewItem()
                {
                    EventStatus = EventStatus.Scheduled,
                    Title = "Status",
                    Info = EventExtensions.EventStatusToString(EventStatus.Scheduled),
                    RightImageSource = ImageSource.FromFile(ImageResourceManager.ChevronUpDown),
                    Action = ShowEventStatusList
                };

                TimeTBDViewItem = new GenericRadioButtonViewItem()
                {
                    Title = AppResourceManager["TimeTBD"].ToString(),
                    ValueChangedAction = TimeTBDValueChanged
                };

                // A date change can rebuild the monthly options and the repeat end date; a time
                // change moves the minimum end time.
                StartDateTimeViewItem = new GenericDateTimeViewItem()
                {
                    Title = AppResourceManager["Starts"].ToString(),
                    DateTimeChangedAction = StartDateTimeChanged,
                    TimeChangedAction = StartTimeChanged
                };
                // Defaults to the next whole hour: at 14:37 the start becomes 15:00 today, and the
                // end set below becomes 16:00.
                var newDateTime = DateTime.Now.AddHours(1);
                StartDateTimeViewItem.DateTime = DateTime.Now;
                StartDateTimeViewItem.DateTimeSpan = new TimeSpan(newDateTime.Hour, 0, 0);

                // Only the end time is chosen; its date always comes from the start row when
                // saving.
                EndDateTimeViewItem = new GenericDateTimeViewItem()
                {
                    Title = AppResourceManager["Ends"].ToString(),
                    ShowDate = false
                };
                var newEndDateTime = DateTime.Now.AddHours(2);

                EndDateTimeViewItem.DateTime = DateTime.Now;
                EndDateTimeViewItem.DateTimeSpan = new TimeSpan(newEndDateTime.Hour, 0, 0);
                // Initial lower bound for the end picker; StartTimeChanged later keeps it 30
                // minutes after the start.
                EndDateTimeViewItem.MinTimeSpan = StartDateTimeViewItem.DateTimeSpan;

                TimeZoneViewItem = new GenericTimeZoneViewItem()
                {
                    Title = AppResourceManager["TimeZone"].ToString(),
                    RightImageSource = ImageSource.FromFile(ImageResourceManager.ChevronUpDown),
                    Action = ShowTimeZoneList
                };

                // Starts with no Value, which UpdateItems uses as the sign to fill in the "does
                // not repeat" text for a new event.
                FrequencyViewItem = new GenericPickerViewItem()
                {
                    RightImageSource = ImageSource.FromFile(ImageResourceManager.ChevronUpDown),
                    Action = ShowFrequencySelection
                };

                ChooseLocationViewItem = new GenericInfoViewItem()
                {
                    Title = AppResourceManager["ChooseLocation"].ToString(),
                    RightImageSource = ImageSource.FromFile(ImageResourceManager.Position),
                    Action = ShowLocationSearch
                };

                // Order: Never, Daily, Weekly, Every2Weeks, Monthly; positions 0 to 4 are the
                // cases SaveFrequency switches on.
                FrequencyList = new List<string>()
                {
                    Features.Frequency.Repeats.Never.RepeatsToString(),
                    Features.Frequency.Repeats.Daily.RepeatsToString(),
                    Features.Frequency.Repeats.Weekly.RepeatsToString(),
                    Features.Frequency.Repeats.Every2Weeks.RepeatsToString(),
                    Features.Frequency.Repeats.Monthly.RepeatsToString()
                };

                DescriptionViewItem = new GenericEntryViewItem()
                {
                    Title = AppResourceManager["Description"].ToString(),
                    Placeholder = AppResourceManager["Description"].ToString(),
                    ShowMessageError = false,
                };

                // Visible at creation; UpdateItems asks the page to hide the delete option for new
                // events.
                DeleteItemCellViewItem = new GenericDeleteItemCellViewItem()
                {
                    Title = AppResources.DeleteEvent,
                    IsVisible = true,
                    Action = DeleteEvent,
                };
            });
        }

        /// <summary>
        /// Two paths. A new event gets the local time zone, a non-repeating frequency and the start
        /// date from SelectedDate. An existing event has every row filled from Event and
        /// EventSerie, and ends by applying the visibility rules for all-day or TBD time.
        /// </summary>
        protected virtual void UpdateItems()
        {
            if (Event is null)
            {
                var timeZone = CalendarService.GetTimeZoneCode(TimeZoneInfo.Local.Id);
                // Matches the device's zone id against the list identifiers, ignoring case. If no
                // match is found the time zone row stays empty.
                var localTimeZone = TimeZonesViewItems.FirstOrDefault(x => x is TimeZoneViewItem item && item.Value.Identifier.Equals(TimeZoneInfo.Local.Id, StringComparison.InvariantCultureIgnoreCase)) as TimeZoneViewItem;
                // Only fills the zone when none is chosen yet, so a zone picked earlier survives a
                // reload of the page.
                if (localTimeZone != null && TimeZoneViewItem.TimeZone == null)
                {
                    localTimeZone.Selected = true;
                    TimeZoneViewItem.TimeZone = localTimeZone.Value;
                    TimeZoneViewItem.Info = localTimeZone.Value.DisplayName;
                }

                // Runs only while the row has no value, so a repeat text already set on this
                // instance is not reset.
                if (FrequencyViewItem?.Value is null)
                {
                    FrequencyViewItem.Value = AppResourceManager["DoesNotRepeat"].ToString();
                    SelectedFrequency = FrequencyList[0];
                }

                // A default DateTime from missing navigation data would flow straight into the
                // start row here.
                StartDateTimeViewItem.DateTime = SelectedDate;
                InitializeMonthDaysList(StartDateTimeViewItem.DateTime);
                // Nothing exists to delete yet.
                ViewManager.HideDeleteEventOption();
            }
            else
            {
                // Edits do not notify the team unless the user turns the switch on again.
                NotifyTeamViewItem.Active = false;

                // A missing status falls back to Scheduled; the matching sheet option is then
                // marked as selected.
                EventStatusViewItem.EventStatus = Event?.EventStatus ?? EventStatus.Scheduled;
                EventStatusViewItem.Info = EventExtensions.EventStatusToString(EventStatusViewItem.EventStatus);
                var eventStatus = EventStatusOptions.FirstOrDefault(x => x.Value == EventStatusViewItem.EventStatus);

                if (eventStatus is not null)
                    eventStatus.IsSelected = true;

                EventNameViewItem.Value = Event.Title;
                AllDayViewItem.Active = Event.AllDayEvent ?? false;
                TimeTBDViewItem.Active = Event.TbdTime;

                // A blank or unmatched event zone leaves the time zone row as it was.
                if (!string.IsNullOrWhiteSpace(Event.LocalTimezone))
                {
                    var localTimeZone = TimeZonesViewItems.FirstOrDefault(x => x is TimeZoneViewItem item && item.Value.Identifier.Equals(Event.LocalTimezone, StringComparison.InvariantCultureIgnoreCase)) as TimeZoneViewItem;
                    if (localTimeZone != null)
                    {
                        localTimeZone.Selected = true;
                        TimeZoneViewItem.TimeZone = localTimeZone.Value;
                        TimeZoneViewItem.Info = localTimeZone.Value.DisplayName;
                    }
                }

                // The stored instants are converted into the event's zone via SETimeZones, then
                // split into the date and an hour-and-minute span; seconds are dropped.
                if (Event.StartDateTime.HasValue)
                {
                    var date = Event.StartDateTimeInTimeZone(SETimeZones);
                    StartDateTimeViewItem.DateTime = date.Value;
                    StartDateTimeViewItem.DateTimeSpan = new TimeSpan(date.Value.Hour, date.Value.Minute, 0);
                }

                if (Event.EndDateTime.HasValue)
                {
                    var date = Event.EndDateTimeInTimeZone(SETimeZones);
                    EndDateTimeViewItem.DateTime = date.Value;
                    EndDateTimeViewItem.DateTimeSpan = new TimeSpan(date.Value.Hour, date.Value.Minute, 0);
                }

                // Builds the monthly options from the start date already loaded, so their wording
                // matches this event's day.
                InitializeMonthDaysList(StartDateTimeViewItem.DateTime);

                // A single event cannot be turned into a series here: clearing Action means the
                // repeat row no longer opens the sheet.
                if (string.IsNullOrWhiteSpace(Event.EventSeriesId))
                {
                    FrequencyViewItem.Value = AppResourceManager["DoesNotRepeat"].ToString();
                    FrequencyViewItem.Action = null;
                }
                else
                {
                    // The API sends weekly with Interval 2 for every-two-weeks, so FrequencyCode's
                    // Weekly is promoted to Every2Weeks when Interval is 2.
                    Frequency.Repeat = FrequencyCode(EventSerie?.Frequency);
                    if (Frequency.Repeat == Features.Frequency.Repeats.Weekly && EventSerie.Interval == 2)
                    {
                        Frequency.Repeat = Features.Frequency.Repeats.Every2Weeks;
                    }
                    // The series end is shown in the event's zone; a missing end gives
                    // default(DateTime).
                    Frequency.End = EventSerie?.EndDateTime?.DateTimeInTimeZone(Event.LocalTimezone, SETimeZones) ?? default;
                    EndsFrequency = Frequency.End;

                    if (Frequency.Repeat == Features.Frequency.Repeats.Weekly && EventSerie.Interval == 2)
                    {
                        Frequency.Repeat = Features.Frequency.Repeats.Every2Weeks;
                    }

                    // Both weekly kinds read the series Day flags into the sheet toggles and into
                    // a Sunday-first WeekDays array, matching FrequencyToString's day name lookup.
                    if (Frequency.Repeat == Features.Frequency.Repeats.Weekly || Frequency.Repeat == Features.Frequency.Repeats.Every2Weeks)
                    {
                        WeekDay01 = EventSerie.Day.Monday;
                        WeekDay02 = EventSerie.Day.Tuesday;
                        WeekDay03 = EventSerie.Day.Wednesday;
                        WeekDay04 = EventSerie.Day.Thursday;
                        WeekDay05 = EventSerie.Day.Friday;
                        WeekDay06 = EventSerie.Day.Saturday;
                        WeekDay07 = EventSerie.Day.Sunday;
                        this.Frequency.WeekDays = new bool[] { WeekDay07, WeekDay01, WeekDay02, WeekDay03, WeekDay04, WeekDay05, WeekDay06 };
                    }

                    // A nonzero MonthDay means "same day of month"; zero means the series repeats
                    // on a weekday occurrence.
                    if (Frequency.Repeat == Features.Frequency.Repeats.Monthly)
                    {
                        if (EventSerie.MonthDay != 0)
                        {
                            Frequency.MonthlyValue = Features.Frequency.Monthly.MonthDay;
                        }
                        else
                        {
                            Frequency.MonthlyValue = Features.Frequency.Monthly.WeekDay;
                        }
                    }

                    // The row text is built from the decoded frequency, for example "Weekly on
                    // Mon, Wed until" followed by the end's month and day.
                    FrequencyViewItem.Value = FrequencyToString(Frequency);
                }

                DescriptionViewItem.Value = Event.Description;

                // All-day takes priority: it hides TBD, end and zone rows. Otherwise only the TBD
                // state decides whether the end and zone rows show.
                if (Event.AllDayEvent == true)
                    AllDayValueChanged(AllDayViewItem.Active);
                else
                    TimeTBDValueChanged(Event.TbdTime);
            }
        }

        /// <summary>
        /// Maps the API's recurrence strings to Repeats. Empty, null or unknown values give Never,
        /// and the match is case-sensitive. Every-two-weeks never comes from here; callers derive
        /// it from the series Interval.
        /// </summary>
        public static Features.Frequency.Repeats FrequencyCode(string frequency)
        {
            if (string.IsNullOrWhiteSpace(frequency))
            {
                return Features.Frequency.Repeats.Never;
            }
            else
            {
                switch (frequency)
                {
                    case "daily":
                        return Features.Frequency.Repeats.Daily;
                    case "weekly":
                        return Features.Frequency.Repeats.Weekly;
                    case "monthly":
                        return Features.Frequency.Repeats.Monthly;
                    default:
                        return Features.Frequency.Repeats.Never;
                }
            }
        }

        /// <summary>
        /// A venue chosen through navigation takes priority; otherwise the event's stored location
        /// is shown. With neither, the empty cell stays visible and the three location fields keep
        /// their previous values.
        /// </summary>
        public virtual void UpdateLocationItems()
        {
            // Assumes empty first; only the branches below can turn the empty cell off.
            ShowEmptyLocationCell = true;

            if (Venue is not null)
            {
                ShowEmptyLocationCell = false;

                LocationName = Venue.Name;
                // The subvenue name, or an empty string, fills the details line beneath the venue.
                LocationAddress = Venue.Address.ShortAddress();

                if (Subvenue is not null)
                    LocationDetails = Subvenue.Name;
                else
                    LocationDetails = string.Empty;
            }
            else if (Event is not null)
            {
                // Stored text fields are used directly; the cell counts as empty only when both
                // name and address are blank.
                LocationName = Event?.LocationName ?? string.Empty;
                LocationAddress = Event?.LocationAddress ?? string.Empty;
                LocationDetails = Event?.LocationDescription ?? string.Empty;
                ShowEmptyLocationCell = string.IsNullOrWhiteSpace(LocationName) && string.IsNullOrWhiteSpace(LocationAddress);
            }

            // Applies the decision to the page cell named "emptyLocationItemView".
            ViewManager.ShowOrHideCellItem(ShowEmptyLocationCell, "emptyLocationItemView");
        }

        /// <summary>
        /// A TBD time hides the start time plus the end and time zone rows; the date stays visible.
        /// </summary>
        protected virtual void TimeTBDValueChanged(bool timeTBD)
        {
            StartDateTimeViewItem.ShowTime = !timeTBD;

            ViewManager?.ShowOrHideCellItem(!timeTBD, "endDateTimeItemView");
            ViewManager?.ShowOrHideCellItem(!timeTBD, "timeZoneItemView");
        }

        /// <summary>
        /// All-day hides the same rows as TBD and also the TBD switch itself, since a time state is
        /// meaningless for an all-day event.
        /// </summary>
        protected virtual void AllDayValueChanged(bool allDayValue)
        {
            StartDateTimeViewItem.ShowTime = !allDayValue;

            ViewManager?.ShowOrHideCellItem(!allDayValue, "timeTBDItemView");
            ViewManager?.ShowOrHideCellItem(!allDayValue, "endDateTimeItemView");
            ViewManager?.ShowOrHideCellItem(!allDayValue, "timeZoneItemView");
        }

        /// <summary>
        /// The sheet reads EventStatusOptions; the argument is not used.
        /// </summary>
        protected virtual void ShowEventStatusList(ViewItem eventStatus)
        {
            ViewManager?.ShowEventStatusBottomView();
        }

        /// <summary>
        /// Marks the zone currently on the row as selected before the sheet opens, so the list
        /// highlights it.
        /// </summary>
        protected virtual void ShowTimeZoneList(ViewItem timxeZone)
        {
            TimeZonesViewItems?.UpdateSelectedTimeZoneItem(TimeZoneViewItem?.TimeZone?.Identifier);

            ViewManager?.ShowTimeZoneBottomViewAsync();
        }

        /// <summary>
        /// Reloads the sheet from the committed Frequency, so changes left unsaved in an earlier
        /// opening of the sheet are replaced. It relies on Frequency.WeekDays having at least seven
        /// entries and on MonthlyValue being 0 or 1.
        /// </summary>
        protected virtual void ShowFrequencySelection(ViewItem frequencyItem)
        {
            // The committed kind indexes the display list directly; this only works because
            // FrequencyList order matches the Repeats numeric values.
            SelectedFrequency = FrequencyList[(int)Frequency.Repeat];
            WeekDay07 = Frequency.WeekDays[0];
            WeekDay01 = Frequency.WeekDays[1];
            WeekDay02 = Frequency.WeekDays[2];
            WeekDay03 = Frequency.WeekDays[3];
            WeekDay04 = Frequency.WeekDays[4];
            WeekDay05 = Frequency.WeekDays[5];
            WeekDay06 = Frequency.WeekDays[6];
            SelectedMonthDay = MonthDaysList[(int)Frequency.MonthlyValue];
            ViewManager?.ShowFrequencyBottomViewAsync();
        }

        /// <summary>
        /// Generates SelectLocationCommand for the empty location cell; it shares the navigation of
        /// the location row.
        /// </summary>
        [RelayCommand]
        void SelectLocation() => ShowLocationSearch(null);
        /// <summary>
        /// The location search is scoped to the team's organisation, or to the event's OrgId when
        /// there is no team organisation.
        /// </summary>
        protected virtual void ShowLocationSearch(ViewItem location)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                Navigation.NavigateTo(Common.Routes.Instance.LocationSearchRoute, LocationSearchQueryProperty.Create(Team?.OrgDetails?.Id ?? Event?.OrgId), true);
            });
        }

        /// <summary>
        /// The end may not be earlier than 30 minutes after the start: a start of 15:00 sets the
        /// earliest end to 15:30.
        /// </summary>
        protected virtual void StartTimeChanged(TimeSpan time)
        {
            var minTime = time.Add(TimeSpan.FromMinutes(30));
            EndDateTimeViewItem.MinTimeSpan = minTime;
        }

        /// <summary>
        /// Reacts to start date changes only while a repeat is set. Monthly options are rebuilt so
        /// their wording follows the new date, and the default end date and the row text are
        /// refreshed.
        /// </summary>
        protected virtual void StartDateTimeChanged(DateTime start)
        {
            if (Frequency.Repeat == Features.Frequency.Repeats.Monthly)
            {
                InitializeMonthDaysList(start);
            }

            if (Frequency.Repeat != Features.Frequency.Repeats.Never)
            {
                // For a new event every change recomputes the end; for an edited event the first
                // change is skipped so the series end date survives loading.
                if (!firtsTime || Event == null)
                {
                    UpdatedFrecuencyEndDate();
                }
                firtsTime = false;

                // Refreshes the text even when the end was not recomputed, because weekday-based
                // monthly text depends on the start date.
                FrequencyViewItem.Value = FrequencyToString(Frequency);
            }
        }

        /// <summary>
        /// Produces the two monthly choices from the given date, for example a date that is the 3rd
        /// Tuesday gives an option for its day number and another for its weekday occurrence.
        /// DayNames is indexed by DayOfWeek, which starts at Sunday = 0.
        /// </summary>
        protected virtual void InitializeMonthDaysList(DateTime dateTime)
        {
            List<string> daysList = new List<string>
            {
                dateTime.Day.GetOrdinalNumber() + " of Month",
                dateTime.GetDayOfWeekOccurrence().GetOrdinalNumber() + " " + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DayNames[(int)dateTime.DayOfWeek] + " of Month"
            };

            MonthDaysList = new ObservableCollection<string>(daysList);
        }

        /// <summary>
        /// Default end for a new repeat: 5 days for daily, 35 days for weekly (5 weeks), 70 days
        /// for every two weeks (5 fortnights), one year for monthly. For Never no case applies, and
        /// Frequency.End simply takes the current EndsFrequency.
        /// </summary>
        protected virtual void UpdatedFrecuencyEndDate()
        {
            switch (Frequency.Repeat)
            {
                case Features.Frequency.Repeats.Daily:
                    EndsFrequency = StartDateTimeViewItem.DateTime.AddDays(5);
                    break;
                case Features.Frequency.Repeats.Weekly:
                    EndsFrequency = StartDateTimeViewItem.DateTime.AddDays(35);
                    break;
                case Features.Frequency.Repeats.Every2Weeks:
                    EndsFrequency = StartDateTimeViewItem.DateTime.AddDays(70);
                    break;
                case Features.Frequency.Repeats.Monthly:
                    EndsFrequency = StartDateTimeViewItem.DateTime.AddYears(1);
                    break;
            }

            Frequency.End = EndsFrequency;
        }

        /// <summary>
        /// Order of rows: the short US list first without a header, then a "United States and
        /// Canada" header with those zones sorted by name, then a "More" header with the rest. When
        /// no US or Canadian zones exist, all zones follow the short list without headers. Null or
        /// empty input gives an empty list.
        /// </summary>
        protected virtual List<ViewItem> BuildTimeZoneList(List<SETimeZone> timeZones)
        {
            if (timeZones?.Count > 0)
            {
                var usaTimeZonesShort = timeZones.GetUSTimeZoneShortList();
                var list = new List<ViewItem>();
                if (usaTimeZonesShort?.Count > 0)
                {
                    list.AddRange(usaTimeZonesShort.Select(x => new TimeZoneViewItem()
                    {
                        Value = x,
                        ItemSelectedAction = TimeZoneSelected
                    }));
                }

                // Zones count as US or Canada by exact "US" or "CA" country codes; zones with no
                // code fall into the remaining group.
                List<SETimeZone> usAndCanada = timeZones.Where(x => x.CountryCode != null && (x.CountryCode.Equals("US") || x.CountryCode.Equals("CA"))).OrderBy(x => x.Name)?.ToList() ?? new List<SETimeZone>();
                // Except removes the same SETimeZone objects picked above, leaving every other
                // zone for the "More" section.
                var moreResults = timeZones.Except(usAndCanada)?.ToList() ?? new List<SETimeZone>();

                if (usAndCanada?.Count > 0)
                {
                    list.Add(new TimeZoneHeader { Title = AppResourceManager["UnitedStatesandCanada"].ToString() });
                    list.AddRange(usAndCanada.Select(x => new TimeZoneViewItem()
                    {
                        Value = x,
                        ItemSelectedAction = TimeZoneSelected
                    }));
                    if (moreResults?.Count > 0)
                    {
                        list.Add(new TimeZoneHeader { Title = AppResourceManager["More"].ToString() });
                        list.AddRange(moreResults.Select(x => new TimeZoneViewItem()
                        {
                            Value = x,
                            ItemSelectedAction = TimeZoneSelected
                        }));
                    }
                }
                else
                {
                    list.AddRange(timeZones.Select(x => new TimeZoneViewItem()
                    {
                        Value = x,
                        ItemSelectedAction = TimeZoneSelected
                    }));
                }

                return list;
            }
            else
            {
                return new List<ViewItem>();
            }
        }

        /// <summary>
        /// Commits the chosen zone to the row and closes the sheet; the SETimeZone list itself is
        /// not changed.
        /// </summary>
        protected virtual void TimeZoneSelected(SETimeZone timeZone)
        {
            TimeZoneViewItem.TimeZone = timeZone;
            TimeZoneViewItem.Info = timeZone.DisplayName;
            ViewManager?.DismissTimeZoneBottomViewAsync();
        }

        /// <summary>
        /// Generates EventStatusChangedCommand. It keeps a single selected option by clearing the
        /// previous one before marking the new one; a null option changes nothing but still closes
        /// the sheet.
        /// </summary>
        [RelayCommand]
        private void EventStatusChanged(SelectorEventStatus eventStatus)
        {
            if(eventStatus != null) 
            {
                var prev = EventStatusOptions?.FirstOrDefault(x => x.IsSelected);
                if(prev != null)
                {
                    prev.IsSelected = false;
                }
                eventStatus.IsSelected = true;
                // The row keeps both the status value and its display text in step.
                EventStatusViewItem.EventStatus = eventStatus != null ? eventStatus.Value : default;
                EventStatusViewItem.Info = eventStatus != null ? eventStatus.Value.EventStatusToString() : default;
            }
            ViewManager?.CloseEventStatusBottomView();
        }

        /// <summary>
        /// Generates SaveFrequencyCommand. It validates the sheet, builds a fresh Frequency from
        /// the selected index, refreshes the row text and closes the sheet; failed validation
        /// leaves the sheet open and Frequency untouched.
        /// </summary>
        [RelayCommand]
        private void SaveFrequency()
        {
            // IndexOf gives 0 to 4 for known options. If SelectedFrequency is not in the list it
            // gives -1, which matches no case below, so Frequency stays as it was.
            var selectedFrequency = FrequencyList.IndexOf(SelectedFrequency);

            if (!IsFrecuencyDataValid((Features.Frequency.Repeats)selectedFrequency))
                return;

            switch (selectedFrequency)
            {
                case 0:
                    Frequency = new Frequency() { Repeat = Features.Frequency.Repeats.Never };
                    break;
                case 1:
                    Frequency = new Frequency() { Repeat = Features.Frequency.Repeats.Daily, End = EndsFrequency };
                    break;
                case 2:
                    Frequency = new Frequency() { Repeat = Features.Frequency.Repeats.Weekly, WeekDays = new bool[] { WeekDay07, WeekDay01, WeekDay02, WeekDay03, WeekDay04, WeekDay05, WeekDay06 }, End = EndsFrequency };
                    break;
                case 3:
                    Frequency = new Frequency() { Repeat = Features.Frequency.Repeats.Every2Weeks, WeekDays = new bool[] { WeekDay07, WeekDay01, WeekDay02, WeekDay03, WeekDay04, WeekDay05, WeekDay06 }, End = EndsFrequency };
                    break;
                case 4:
                    // Index 0 or 1 in MonthDaysList is cast to Frequency.Monthly: 0 repeats on the
                    // day number, 1 on the weekday occurrence.
                    int index = MonthDaysList.IndexOf(SelectedMonthDay);
                    Frequency = new Frequency() { Repeat = Features.Frequency.Repeats.Monthly, MonthlyValue = (Features.Frequency.Monthly)index, End = EndsFrequency };
                    break;
            }
            // Row text always reflects the committed Frequency, even when no case matched.
            FrequencyViewItem.Value = FrequencyToString(Frequency);
            ViewManager?.DismissFrequencyBottomViewAsync();
        }

        /// <summary>
        /// Only the weekly kinds carry a rule: at least one day must be checked. Any other kind
        /// passes and clears the error flag.
        /// </summary>
        protected virtual bool IsFrecuencyDataValid(Features.Frequency.Repeats frequency)
        {
            if (frequency == Features.Frequency.Repeats.Weekly || frequency == Features.Frequency.Repeats.Every2Weeks)
            {
                var anyChecked = WeekDay07 || WeekDay01 || WeekDay02 || WeekDay03 || WeekDay04 || WeekDay05 || WeekDay06;

                if (!anyChecked)
                {
                    WeekDaysInvalid = true;
                    // Shows the error on the page and returns false so SaveFrequency stops before
                    // replacing Frequency.
                    ViewManager?.AnimateErrorMessage();
                    return false;
                }
            }
            WeekDaysInvalid = false;
            return true;
        }

        /// <summary>
        /// Builds the repeat row text. End dates use "MMM dd", so an end on the 5th of the month
        /// shows the abbreviated month and "05".
        /// </summary>
        public string FrequencyToString(Frequency frequency)
        {
            switch (frequency.Repeat)
            {
                case Features.Frequency.Repeats.Never:
                    return "Does Not Repeat";
                case Features.Frequency.Repeats.Daily:
                    return $"Daily until {frequency.End:MMM dd}";
                case Features.Frequency.Repeats.Weekly:
                    var cultureInfo = System.Globalization.CultureInfo.CurrentCulture;
                    // AbbreviatedDayNames starts at Sunday, matching the Sunday-first WeekDays
                    // array, so position i selects day i.
                    string[] abbreviatedDays = cultureInfo.DateTimeFormat.AbbreviatedDayNames;
                    var selectedDays = abbreviatedDays.Where((value, pos) => frequency.WeekDays[pos]);
                    var result = string.Join(", ", selectedDays);

                    return $"Weekly on {result} until {frequency.End:MMM dd}";
                case Features.Frequency.Repeats.Every2Weeks:
                    var cultureInfo2 = System.Globalization.CultureInfo.CurrentCulture;
                    string[] abbreviatedDays2 = cultureInfo2.DateTimeFormat.AbbreviatedDayNames;
                    var selectedDays2 = abbreviatedDays2.Where((value, pos) => frequency.WeekDays[pos]);
                    var result2 = string.Join(", ", selectedDays2);

                    return $"Every 2 Weeks on {result2} until {frequency.End:MMM dd}";
                case Features.Frequency.Repeats.Monthly:
                    // The weekday-based monthly form shows the start date's occurrence ordinal and
                    // abbreviated day name instead of the end date.
                    if (Frequency.MonthlyValue == Features.Frequency.Monthly.MonthDay)
                    {
                        return $"Monthly until {frequency.End:MMM dd}";
                    }
                    else
                    {
                        return $"Monthly on {StartDateTimeViewItem.DateTime.GetDayOfWeekOccurrence().GetOrdinalNumber()} {System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedDayNames[(int)StartDateTimeViewItem.DateTime.DayOfWeek]}";
                    }
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Runs the save on a background task so the command returns at once. Editing one
        /// occurrence of a series first asks whether the change is for this occurrence only or for
        /// it and the following ones.
        /// </summary>
        public virtual void CreateEvent()
        {
            Task.Run(async () =>
            {
                if (Event is not null && EventSerie is not null)
                {
                    var thisEvent = AppResourceManager["ThisEvent"].ToString();
                    var thisAndFollowingEvents = AppResourceManager["ThisAndFollowingEvents"].ToString();
                    // Only the "this event" answer detaches the occurrence; any other result,
                    // including dismissing the sheet, goes on to the normal save.
                    var option = await Alerts.DisplayActionSheetAsync(AppResourceManager["UpdateRecurringEventText"].ToString(), null, null, new string[] { thisEvent, thisAndFollowingEvents });
                    if (option == thisEvent)
                    {
                        // Detaches this occurrence by replacing it with a standalone event.
                        ExecuteTaskWithLoading(UpdateSeriesEventToEventAsync);
                    }
                    else
                    {
                        // With a series loaded, CreateEventAsync usually takes the recurring path
                        // and modifies the series from this occurrence on.
                        await CreateEventAsync();
                    }
                }
                else
                {
                    await CreateEventAsync();
                }
            });
        }

        /// <summary>
        /// Runs deletion on a background task so the delete cell's action returns at once.
        /// </summary>
        protected virtual void DeleteEvent(ViewItem viewItem)
        {
            Task.Run(DeleteEventAsync);
        }

        /// <summary>
        /// Series events ask for this occurrence or this and following ones, with Cancel available;
        /// single events ask for a confirmation. Any failure goes to HandleError.
        /// </summary>
        protected virtual async Task DeleteEventAsync()
        {
            try
            {
                if (EventSerie is not null)
                {
                    var option = await Alerts.DisplayActionSheetAsync(AppResources.DeleteRecurringEvent, AppResources.Cancel, null, new string[] { AppResources.ThisEvent, AppResources.ThisAndFollowingEvents });
                    // Answers compare ignoring case; Cancel or a dismissed sheet matches neither
                    // branch and nothing is deleted.
                    if (option.EqualsIgnoreCase(AppResources.ThisEvent))
                    {
                        ExecuteTaskWithLoading(DeleteSingleEventAsync);
                    }
                    else if (option.EqualsIgnoreCase(AppResources.ThisAndFollowingEvents))
                    {
                        IsLoading = true;

                        var principalTeamId = Event?.GetEventTeamPrincipal()?.id;
                        // Deletes the series from this occurrence on, scoped to the event's
                        // principal team.
                        await CalendarProvider.DeleteSerieEventAsync(principalTeamId, Event.EventSeriesId, Event?.Id);

                        // The removal is broadcast so listeners can drop the series occurrences.
                        DeferProgressDependentAction(() => WeakReferenceMessenger.Default.Send(new EventSerieDeletedMessage(EventSerie)));

                        IsLoading = false;
                        await Task.Delay(500);

                        await AlertUtil.DisplayTitleMessageAlertAsync(AppResources.RecurringEvent, AppResources.RecurringEventDescription, AppResources.Gotit);

                        // Goes back two levels, the same relative route used after deleting a
                        // single event.
                        Navigation.NavigateBack(relativeRoute: "../../");
                    }
                }
                else
                {
                    // A true response means the Delete button was chosen; otherwise nothing
                    // happens.
                    var response = await Alerts.DisplayActionAlertAsync(AppResources.DeleteEvent, AppResources.DeleteEventMessage, AppResources.Delete, cancel: null);
                    if (response)
                    {
                        ExecuteTaskWithLoading(DeleteSingleEventAsync);
                    }
                }
            }
            catch (Exception exc)
            {
                HandleError(exc);
            }
        }

        /// <summary>
        /// Deletes one event under its principal team, announces it with EventDeletedMessage and
        /// goes back two levels.
        /// </summary>
        protected virtual async Task DeleteSingleEventAsync()
        {
            var principalTeamId = Event?.GetEventTeamPrincipal()?.id;
            await CalendarProvider.DeleteEventAsync(principalTeamId, Event?.Id);
            DeferProgressDependentAction(() => WeakReferenceMessenger.Default.Send(new EventDeletedMessage(Event)));
            Navigation.NavigateBack(relativeRoute: "../../");
        }

        /// <summary>
        /// Turns one occurrence into a standalone event. The current form is built into a
        /// single-event request, the old occurrence is deleted and the new event is created, both
        /// requests running together.
        /// </summary>
        public virtual async Task UpdateSeriesEventToEventAsync()
        {
            var principalTeamId = Event.GetEventTeamPrincipal()?.id;
            // When the identifier has no system zone, timeZoneInfo stays null and
            // GetDateTimeInAPITimeZone uses the offset from SETimeZones instead.
            TimeZoneInfo.TryFindSystemTimeZoneById(TimeZoneViewItem.TimeZone.Identifier, out TimeZoneInfo timeZoneInfo);
            var sDate = StartDateTimeViewItem.DateTime;
            // Combines the chosen date with the start span. The end takes the same date plus the
            // end span: for a date with start 15:00 and end 16:30, eTime is 16:30 on that date.
            DateTime sTime = new DateTime(sDate.Year, sDate.Month, sDate.Day, 0, 0, 0);
            sTime = sTime.Add(StartDateTimeViewItem.DateTimeSpan);
            DateTime eTime = new DateTime(sTime.Year, sTime.Month, sTime.Day, 0, 0, 0);
            eTime = eTime.Add(EndDateTimeViewItem.DateTimeSpan);

            var startTime = GetDateTimeInAPITimeZone(timeZoneInfo, sTime);
            var endTime = GetDateTimeInAPITimeZone(timeZoneInfo, eTime);

            var eventStatusIsSelected = EventStatusViewItem?.EventStatus != null && EventStatusViewItem?.EventStatus != EventStatus.Uknown;
            // A missing status row or an Uknown status is sent as "scheduled"; otherwise the
            // status is sent as its API code.
            var status = !eventStatusIsSelected ? "scheduled" : EventStatusViewItem?.EventStatus.EventStatusCode();

            // Location comes from the bound location fields, and the venue id falls back to the
            // event's own when no venue was chosen in this session.
            var singleEventRequest = new SingleEventRequest()
            {
                WithNotification = NotifyTeamViewItem.Active,
                Title = EventNameViewItem.Value,
                AllDayEvent = AllDayViewItem.Active,
                TbdTime = TimeTBDViewItem.Active,
                StartDateTime = startTime,
                EndDateTime = endTime,
                LocalTimezone = TimeZoneViewItem.TimeZone.Identifier,
                InitialStartDateTime = startTime,
                Type = "event",
                Status = status,
                LocationAddress = LocationAddress,
                LocationDescription = LocationDetails,
                LocationName = LocationName,
                VenueId = !string.IsNullOrWhiteSpace(Venue?.Id.ToString()) ? Venue?.Id.ToString() : Event?.VenueId,
                SubvenueId = Subvenue?.Id.ToString(),
                Description = DescriptionViewItem?.Value ?? string.Empty,
            };

            var deleteTask = CalendarProvider.DeleteEventAsync(principalTeamId, Event.Id);
            var createTask = CalendarProvider.CreateSingleEventAsync(principalTeamId, singleEventRequest);
            // When the create succeeded, a failed delete is swallowed; when the create failed, the
            // exception continues to the caller.
            try
            {
                await Task.WhenAll(deleteTask, createTask);
            }
            catch when (createTask.IsCompletedSuccessfully)
            {
            }

            // Deletion is announced only when the delete request itself succeeded.
            if (deleteTask != null && deleteTask.IsCompletedSuccessfully)
            {
                DeferProgressDependentAction(() => WeakReferenceMessenger.Default.Send(new EventDeletedMessage(Event)));
            }

            // Execution only reaches here after a successful create, so Result does not block.
            var newEvent = createTask?.Result;
            if (newEvent != null)
            {
                // The team principal is given the full team from TeamService before broadcasting,
                // so receivers get the event with its team attached.
                var team = newEvent.Principals?.FirstOrDefault(x => x?.Type.EqualsIgnoreCase("team") == true);
                if (team != null)
                {
                    var result = await TeamService.GetTeamByIdAsync(principalTeamId);
                    team.Team = result;
                }

                DeferProgressDependentAction(() => WeakReferenceMessenger.Default.Send(new EventAddedMessage(newEvent)));
                // Goes back one level and passes the new event to the details page; without a
                // result it goes back without data.
                Navigation.NavigateBack(EventDetailsQueryProperty.Create(newEvent), "..");
            }
            else
            {
                Navigation.NavigateBack(relativeRoute: "..");
            }
        }

        /// <summary>
        /// Converts a wall-clock time in the event's zone into the UTC value the API expects. With
        /// a system zone at -05:00, 15:00 becomes 20:00. The input is built from date parts, so its
        /// Kind is Unspecified and the DateTimeOffset constructor accepts any offset.
        /// </summary>
        protected DateTime GetDateTimeInAPITimeZone(TimeZoneInfo timezone, DateTime dateTime)
        {
            if (timezone != null)
            {
                var offset = new DateTimeOffset(dateTime, timezone.GetUtcOffset(dateTime));
                dateTime = offset.ToUniversalTime().DateTime;
            }
            else
            {
                // Fix for timeZone who does not included in DateTimeOffset library
                var currentTimeZone = SETimeZones?.FirstOrDefault(x => x?.Identifier?.EqualsIgnoreCase(TimeZoneViewItem?.TimeZone?.Identifier) == true ||
                    x?.Name?.EqualsIgnoreCase(TimeZoneViewItem?.TimeZone?.Name) == true);

                // Only a parseable Offset string is applied, added as is: "05:30" turns 15:00 into
                // 20:30. Without a match the time is returned unchanged.
                if (currentTimeZone != null && TimeSpan.TryParse(currentTimeZone.Offset, out TimeSpan time))
                {
                    dateTime = dateTime.Add(time);
                }
            }

            return dateTime;
        }

        /// <summary>
        /// Validates the name, converts the start and end into API time and sends one of four
        /// requests: create single, modify single, create series or modify series. It broadcasts
        /// the matching message and navigates back. Errors go to HandleError.
        /// </summary>
        public virtual async Task CreateEventAsync()
        {
            try
            {
                IsLoading = true;

                // A blank name only shows the field error and stops before anything is sent.
                if (string.IsNullOrWhiteSpace(EventNameViewItem.Value))
                {
                    EventNameViewItem.ShowMessageError = true;
                    IsLoading = false;
                    return;
                }

                EventNameViewItem.ShowMessageError = false;

                var isSeasonTeam = Team.IsSeasonTeam();
                // A null zone here sends the conversion below to the SETimeZones offset fallback.
                TimeZoneInfo.TryFindSystemTimeZoneById(TimeZoneViewItem.TimeZone.Identifier, out TimeZoneInfo timeZoneInfo);
                // Start and end share the start date; the end row contributes only its time of
                // day.
                var sDate = StartDateTimeViewItem.DateTime;
                var eDate = StartDateTimeViewItem.DateTime;
                DateTime sTime = new DateTime(sDate.Year, sDate.Month, sDate.Day, 0, 0, 0);
                sTime = sTime.Add(StartDateTimeViewItem.DateTimeSpan);
                DateTime eTime = new DateTime(eDate.Year, eDate.Month, eDate.Day, 0, 0, 0);
                eTime = eTime.Add(EndDateTimeViewItem.DateTimeSpan);

                var startTime = GetDateTimeInAPITimeZone(timeZoneInfo, sTime);
                var endTime = GetDateTimeInAPITimeZone(timeZoneInfo, eTime);

                // Same status fallback as the occurrence path: a missing row or Uknown status
                // becomes "scheduled".
                var eventStatusIsSelected = EventStatusViewItem?.EventStatus != null && EventStatusViewItem?.EventStatus != EventStatus.Uknown;
                var status = !eventStatusIsSelected ? "scheduled" : EventStatusViewItem?.EventStatus.EventStatusCode();

                if (Frequency.Repeat == Features.Frequency.Repeats.Never)
                {
                    // Location comes from the venue chosen in this session when there is one,
                    // otherwise from the event's stored location.
                    var singleEventRequest = new SingleEventRequest()
                    {
                        WithNotification = NotifyTeamViewItem.Active,
                        Title = EventNameViewItem.Value,
                        AllDayEvent = AllDayViewItem.Active,
                        TbdTime = TimeTBDViewItem.Active,
                        StartDateTime = startTime,
                        EndDateTime = endTime,
                        LocalTimezone = TimeZoneViewItem.TimeZone.Identifier,
                        InitialStartDateTime = startTime,
                        Type = "event",
                        Status = status,
                        LocationAddress = Venue is not null ? Venue.Address?.ShortAddress() : Event?.LocationAddress,
                        LocationDescription = Venue is not null ? Subvenue?.Name : Event?.LocationDescription,
                        LocationName = Venue is not null ? Venue.Name : Event?.LocationName,
                        VenueId = Venue is not null ? Venue.Id.ToString() : Event?.VenueId,
                        SubvenueId = Subvenue?.Id.ToString(),
                        Description = DescriptionViewItem?.Value ?? string.Empty,
                    };

                    // A new event is created under Team.Id; an edit is sent under the event's
                    // principal team.
                    if (Event is null)
                    {
                        var result = await CalendarProvider.CreateSingleEventAsync(Team.Id, singleEventRequest);
                        DeferProgressDependentAction(() => WeakReferenceMessenger.Default.Send(new EventAddedMessage(result)));
                    }
                    else
                    {
                        var principalTeamId = Event.GetEventTeamPrincipal()?.id;
                        singleEventRequest.Id = Event.Id;
                        var result = await CalendarProvider.ModifySingleEventAsync(principalTeamId, Event.Id, singleEventRequest);
                        // NotifiyEventChangedAsync navigates to the details page itself, so this
                        // path returns before the generic back navigation at the end.
                        await NotifiyEventChangedAsync(result);
                        IsLoading = false;
                        return;
                    }

                    IsLoading = false;
                }
                else
                {
                    // Fix end must be after start 
                    var duration = endTime - startTime;
                    // Example: start 22:00 and end 01:00 on the same date gives -21 hours, so the
                    // duration becomes 60 minutes and the end becomes 23:00.
                    if (duration.TotalMinutes <= 0)
                    {
                        duration = TimeSpan.FromHours(1);
                        endTime = startTime.Add(duration);
                    }

                    // The series runs through the last minute of its end day in the event's zone;
                    // 23:59 is then converted like the start time.
                    var endDateTime = new DateTime(Frequency.End.Year, Frequency.End.Month, Frequency.End.Day, 23, 59, 0);
                    endDateTime = GetDateTimeInAPITimeZone(timeZoneInfo, endDateTime);
                    // Every-two-weeks is sent as "weekly" with Interval 2, which UpdateItems
                    // reverses when loading. Day flags start all false and MonthDay and DayStep
                    // start at 0; the blocks below fill them for weekly and monthly kinds.
                    var serieEventRequest = new SerieEventRequest()
                    {
                        WithNotification = NotifyTeamViewItem.Active,
                        Title = EventNameViewItem.Value,
                        AllDayEvent = AllDayViewItem.Active,
                        TbdTime = TimeTBDViewItem.Active,
                        StartDateTime = startTime,
                        EndDateTime = endTime,
                        LocalTimezone = TimeZoneViewItem.TimeZone.Identifier,
                        InitialStartDateTime = startTime,
                        Type = "event",
                        Status = status,
                        LocationAddress = LocationAddress,
                        LocationDescription = LocationDetails,
                        LocationName = LocationName,
                        VenueId = !string.IsNullOrWhiteSpace(Venue?.Id.ToString()) ? Venue?.Id.ToString() : Event?.VenueId,
                        SubvenueId = Subvenue?.Id.ToString(),
                        Description = DescriptionViewItem?.Value ?? string.Empty,
                        RecurInfo = new RecurInfo
                        {
                            Frequency = FrequencyAsString(Frequency.Repeat),
                            DurationMin = (int)duration.TotalMinutes,
                            EndDateTime = endDateTime,
                            Interval = Frequency.Repeat == Features.Frequency.Repeats.Every2Weeks ? 2 : 1,
                            MonthDay = 0,
                            DayStep = 0,
                            Day = new Day
                            {
                                Monday = false,
                                Tuesday = false,
                                Wednesday = false,
                                Thursday = false,
                                Friday = false,
                                Saturday = false,
                                Sunday = false
                            },
                            StartDateTime = startTime
                        }
                    };

                    // Both weekly kinds send the sheet's day toggles; WeekDay01 is Monday and
                    // WeekDay07 is Sunday.
                    if (Frequency.Repeat == Features.Frequency.Repeats.Weekly || Frequency.Repeat == Features.Frequency.Repeats.Every2Weeks)
                    {
                        serieEventRequest.RecurInfo.Day = new Day
                        {
                            Monday = WeekDay01,
                            Tuesday = WeekDay02,
                            Wednesday = WeekDay03,
                            Thursday = WeekDay04,
                            Friday = WeekDay05,
                            Saturday = WeekDay06,
                            Sunday = WeekDay07,
                        };
                    }

                    if (Frequency.Repeat == Features.Frequency.Repeats.Monthly)
                    {
                        if (Frequency.MonthlyValue == Features.Frequency.Monthly.MonthDay)
                        {
                            // The day-of-month form sends only MonthDay, taken from the converted
                            // start time.
                            serieEventRequest.RecurInfo.MonthDay = startTime.Day;
                        }
                        else
                        {
                            if (Frequency.MonthlyValue == Features.Frequency.Monthly.WeekDay)
                            {
                                // The weekday form sends the occurrence number of the start date,
                                // such as 3 for a third Tuesday, and flags only that weekday.
                                serieEventRequest.RecurInfo.DayStep = StartDateTimeViewItem.DateTime.GetDayOfWeekOccurrence();
                                serieEventRequest.RecurInfo.Day = new Day
                                {
                                    Monday = StartDateTimeViewItem.DateTime.DayOfWeek == DayOfWeek.Monday,
                                    Tuesday = StartDateTimeViewItem.DateTime.DayOfWeek == DayOfWeek.Tuesday,
                                    Wednesday = StartDateTimeViewItem.DateTime.DayOfWeek == DayOfWeek.Wednesday,
                                    Thursday = StartDateTimeViewItem.DateTime.DayOfWeek == DayOfWeek.Thursday,
                                    Friday = StartDateTimeViewItem.DateTime.DayOfWeek == DayOfWeek.Friday,
                                    Saturday = StartDateTimeViewItem.DateTime.DayOfWeek == DayOfWeek.Saturday,
                                    Sunday = StartDateTimeViewItem.DateTime.DayOfWeek == DayOfWeek.Sunday
                                };
                            }
                        }
                    }

                    if(Event is null)
                    {
                        var result = await CalendarProvider.CreateSerieEventAsync(Team.Id, serieEventRequest);
                        DeferProgressDependentAction(() => WeakReferenceMessenger.Default.Send(new EventSerieAddedMessage(result)));
                    }
                    else
                    {
                        var principalTeamId = Event.GetEventTeamPrincipal()?.id;
                        // Updating a series keeps its creation time, organisation and principals
                        // from the loaded series and marks the update with the local current time.
                        serieEventRequest.CreatedAt = EventSerie.CreatedAt;
                        serieEventRequest.UpdatedAt = DateTime.Now;
                        serieEventRequest.EventSeriesId = EventSerie.Id;
                        serieEventRequest.Id = Event.Id;
                        serieEventRequest.OrgId = EventSerie.OrgId.Value;
                        serieEventRequest.Principals = EventSerie.Principals;

                        // Modifies the series from this occurrence onward, under the event's
                        // principal team.
                        var result = await CalendarProvider.ModifySerieEventAsync(principalTeamId, EventSerie.Id, Event.Id, true, serieEventRequest);

                        DeferProgressDependentAction(() => WeakReferenceMessenger.Default.Send(new EventSerieUpdatedMessage(result)));
                    }

                    IsLoading = false;

                    // Waits half a second after the loader is cleared, then shows the
                    // recurring-event notice before navigating.
                    if (Frequency.Repeat is not Features.Frequency.Repeats.Never)
                    {
                        await Task.Delay(500);

                        await AlertUtil.DisplayTitleMessageAlertAsync(AppResources.RecurringEvent, AppResources.RecurringEventDescription, AppResources.Gotit);
                    }
                }

                // Reached by new single events and by both series paths; edits of single events
                // have already navigated.
                Navigation.NavigateBack(relativeRoute: "..");
            }
            catch (Exception exc)
            {
                // Catches failures from validation onward, including provider errors, and hands
                // them to HandleError.
                HandleError(exc);
            }
        }

        /// <summary>
        /// Before broadcasting EventChangedMessage, the full team is loaded into the event's team
        /// principal so listeners get the team. It then goes back one level and passes the event to
        /// the details page.
        /// </summary>
        public virtual async Task NotifiyEventChangedAsync(Event @event)
        {
            // Takes the first principal whose type is "team", ignoring case; without one the event
            // is broadcast as received.
            var team = @event?.Principals?.FirstOrDefault(x => x.Type.EqualsIgnoreCase("team"));
            if (team != null)
            {
                var result = await TeamService.GetTeamByIdAsync(team?.id);
                team.Team = result;
            }

            DeferProgressDependentAction(() => WeakReferenceMessenger.Default.Send(new EventChangedMessage(@event)));
            Navigation.NavigateBack(EventDetailsQueryProperty.Create(@event), "..");
        }

        /// <summary>
        /// Inverse of FrequencyCode for requests: Every2Weeks also maps to "weekly", because the
        /// interval is sent separately, and Never or any other value maps to "never".
        /// </summary>
        internal static string FrequencyAsString(Features.Frequency.Repeats frequency)
        {
            switch (frequency)
            {
                case Features.Frequency.Repeats.Daily:
                    return "daily";
                case Features.Frequency.Repeats.Weekly:
                    return "weekly";
                case Features.Frequency.Repeats.Every2Weeks:
                    return "weekly";
                case Features.Frequency.Repeats.Monthly:
                    return "monthly";
                default:
                    return "never";
            }
        }
    }
}
