/*
 * Defines the view models behind the schedule list: team and game event rows, attendee rows with
 * Yes/Maybe/No response controls, and load-more, header and empty-day placeholders. Event rows
 * compute their display text on each read from the inherited Event and adjust it to local time.
 * User taps go through lazily created commands to Action callbacks that the owner assigns, so the
 * owner does the real work. Attendee response state lives in generated observable flags:
 * InitializeResponseOption recalculates them from the current response, and SelectResponseOption
 * either toggles the expanded option set or marks one option as loading.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using LanvaNix._Common.Cells.Models;
using LanvaNix.ExtensionMethods;
using LanvaNix.Features.Schedules.Model;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.Model;
using LanvaNix.Services.Models;
using LanvaNix._Common.Components;

namespace LanvaNix.Features;
public class CalendarTeamEventItem: BaseCalendarEventItem
{
    #region Properties
    public AvatarImageComponentModel TeamImageModel { get; set; }

    public string? DateWeekDay
    {
        // On the event's own local day this shows the upper-cased localized "Today" instead of the
        // weekday abbreviation; with no Event it yields null.
        get => !IsToday
            ? Event?.StartDateTime.ConvertToLocalTime()?.ToString("ddd").ToUpper()
            : AppResources.Today.ToUpper();
    }
    public string? DateMonth
    {
        get => Event?.StartDateTime.ConvertToLocalTime()?.ToString("MMM").ToUpper();
    }
    public string? DateMonthDay
    {
        get => Event?.StartDateTime.ConvertToLocalTime()?.ToString("dd");
    }
    public string? Name
    {
        get => Event.Title;
    }
    public string? TeamName
    {
        get => Event.EventTeamName();
    }
    public string? LocationName => Event.LocationName;
    public string? LocationDetail => Event.LocationAddress;
    public bool ShowLocationName => !string.IsNullOrWhiteSpace(LocationName);
    public bool ShowLocationDetail => !string.IsNullOrWhiteSpace(LocationDetail);
    public bool IsToday
    {
        // Compares the day-month-year string of the local start time with that of the current
        // clock. A null Event or a failed conversion falls through to false.
        get => Event?.StartDateTime.ConvertToLocalTime()?.ToString("ddMMyyyy")?.Equals(DateTime.Now.ToString("ddMMyyyy")) ?? false;
    }
    public string? NextEventTitle
    {
        // Builds "Today | {Time}" or "ddd, MMM d | {Time}"; Time is not derived here and must be
        // set by whoever fills the item.
        get => $"{(IsToday ? AppResources.Today : Event.StartDateTime.ConvertToLocalTime()?.ToString("ddd, MMM d"))} | {Time}";
    }
    public Color DateTextColor { get; set; }
    public string? Time { get; set; }
    public virtual string NextEventHeader { get; } = AppResources.NextEvent;
    public Action<CalendarTeamEventItem>? ShowAttendeeAction { get; set; }
    public Action<CalendarTeamEventItem>? ShowEventDetailsAction { get; set; }
    #endregion

    #region Command
    Command? showAttendeesCommand;
    /// <summary>
    /// The command is created on first access and cached, so every binding shares one instance.
    /// Tapping only forwards this item to ShowAttendeeAction, which does nothing when unassigned.
    /// </summary>
    public ICommand ShowAttendeesCommand => showAttendeesCommand ?? (showAttendeesCommand = new Command(ShowAttendees));
    void ShowAttendees()
    {
        ShowAttendeeAction?.Invoke(this);
    }
    Command? showEventDetailsCommand;
    public ICommand ShowEventDetailsCommand => showEventDetailsCommand ?? (showEventDetailsCommand = new Command(ShowEventDetails1));

    void ShowEventDetails1()
    {
        ShowEventDetailsAction?.Invoke(this);
    }
    #endregion
}

public class CalendarGameEventItem : CalendarTeamEventItem
{
    #region Game Event
    public string? GameTitle { get; set; }
    /// <summary>
    /// Falls back to gray when the event has no team or no avatar color.
    /// </summary>
    public Color TeamColor { get => Event.EventTeam()?.GetAvatarColor() ?? Colors.Gray; }
    /// <summary>
    /// When GameDetails is null the lifted comparison against null is false, so scheduled games and
    /// games without details both show the scheduled layout through ShowSchuduled.
    /// </summary>
    public bool ShowStatus => Event.GameDetails?.GameStatus != default && Event.GameDetails?.GameStatus != EventGameStatus.Scheduled;
    public bool ShowSchuduled => !ShowStatus;
    public Color? StatusColor { get => Event.GameDetails?.GameStatus.GetGameStatusColor() ?? default; }
    public string? GameStatus { get => Event.GameDetails?.GameStatus.EventGameStatusToString() ?? default; }
    /// <summary>
    /// Scores appear only for Final or InProgress games. Any missing score reads as "0", so an
    /// in-progress game with no scores yet shows 0 to 0.
    /// </summary>
    public bool ShowScores => Event.GameDetails?.GameStatus == EventGameStatus.Final || Event.GameDetails?.GameStatus == EventGameStatus.InProgress;
    public bool ShowTitle => !ShowScores;
    public string? Team1Name => Event.GameDetails?.Team1?.Name;
    public string? Team2Name => Event.GameDetails?.Team2?.Name;
    public string Team1Score => Event.GameDetails?.Team1?.Score ?? "0";
    public string Team2Score => Event.GameDetails?.Team2?.Score ?? "0";
    public override string NextEventHeader { get => AppResources.NextGame; }
    #endregion
}

/// <summary>
/// Exposes exactly five avatar slots to the layout. The AvatarNVisible getters index positions 0 to
/// 4, which the constructor guarantees unless AttendeeList is replaced with a shorter list.
/// </summary>
public class EventAttendeeSection
{
    public List<AvatarImageComponentModel> AttendeeList { get; set; }
    public string Plus { get; set; }
    public bool Avatar1Visible => AttendeeList[0] != null && AttendeeList[0].HeightRequest > 0;
    public bool Avatar2Visible => AttendeeList[1] != null && AttendeeList[1].HeightRequest > 0;
    public bool Avatar3Visible => AttendeeList[2] != null && AttendeeList[2].HeightRequest > 0;
    public bool Avatar4Visible => AttendeeList[3] != null && AttendeeList[3].HeightRequest > 0;
    public bool Avatar5Visible => AttendeeList[4] != null && AttendeeList[4].HeightRequest > 0;
    public EventAttendeeSection()
    {
        AttendeeList = new List<AvatarImageComponentModel>();

        // The placeholders start at zero height and transparent, so every slot reports hidden
        // until a caller gives it a positive HeightRequest.
        for (int i = 0; i < 5; i++)
        {
            AttendeeList.Add(new AvatarImageComponentModel
            {
                HeightRequest = 0,
                BackgroundColor = Colors.Transparent
            });
        }
        Plus = null;
    }

}

public partial class EventAttendeeItem : ViewItem
{
    #region Data
    public EventAttendee Attendee { get; set; }
    public RosterPersona? Roster { get; set; }
    public AvatarComponentModel AttendeeImageModel { get; set; }
    public string? FullName { get; set; }
    /// <summary>
    /// Read from Attendee on each access, so the response state always follows the current Attendee
    /// object.
    /// </summary>
    public EventAttendeeResponse Response { get => Attendee.GetEventAttendeeResponse(); }
    public bool ShowAllOptions { get; set; }
    public bool CanChangeResponse { get; set; }
    #endregion
    [ObservableProperty]
    public bool showSeparatorLine;
    #region Data
    public Action<EventAttendeeItem>? ShowAttendeeMoreOptions { get; set; }
    public Action<EventAttendeeItem, EventAttendeeResponse>? ChangeAttendeeResponse { get; set; }
    /// <summary>
    /// The generator turns these fields into notifying properties that control which response
    /// buttons are visible and which one is highlighted.
    /// </summary>
    [ObservableProperty]
    protected bool showMoreOption;
    [ObservableProperty]
    protected bool showOptionYes;
    [ObservableProperty]
    protected bool showOptionMaybe;
    [ObservableProperty]
    protected bool showOptionNo;
    [ObservableProperty]
    protected bool optionYesSelected;
    [ObservableProperty]
    protected bool optionMaybeSelected;
    [ObservableProperty]
    protected bool optionNoSelected;
    /// <summary>
    /// Loading and not-loading flags are kept as exact complements, so a binding can swap a spinner
    /// and a button without a converter.
    /// </summary>
    [ObservableProperty]
    bool isLoadingYes;
    [ObservableProperty]
    bool isLoadingMaybe;
    [ObservableProperty]
    bool isLoadingNo;
    [ObservableProperty]
    bool isNotLoadingYes;
    [ObservableProperty]
    bool isNotLoadingMaybe;
    [ObservableProperty]
    bool isNotLoadingNo;
    public RosterRole? RosterRole => Roster?.GetRosterRole() ?? default;
    #endregion
    #region Command
    Command? selectResponseOptionYesCommand;
    public ICommand SelectResponseOptionYesCommand => selectResponseOptionYesCommand ?? (selectResponseOptionYesCommand = new Command(() => SelectResponseOption(EventAttendeeResponse.Yes)));

    Command? selectResponseOptionMaybeCommand;
    public ICommand SelectResponseOptionMaybeCommand => selectResponseOptionMaybeCommand ?? (selectResponseOptionMaybeCommand = new Command(() => SelectResponseOption(EventAttendeeResponse.Maybe)));

    Command? selectResponseOptionNoCommand;
    public ICommand SelectResponseOptionNoCommand => selectResponseOptionNoCommand ?? (selectResponseOptionNoCommand = new Command(() => SelectResponseOption(EventAttendeeResponse.No)));

    Command? attendeeShowMoreOptionCommand;
    public ICommand AttendeeShowMoreOptionCommand => attendeeShowMoreOptionCommand ?? (attendeeShowMoreOptionCommand = new Command(() => { ShowAttendeeMoreOptions(this); }));

    /// <summary>
    /// Queued on the main thread, so the flags change after the caller returns. It clears all
    /// spinners, shows "more options" only once a response exists, and shows either the current
    /// answer alone or all three when ShowAllOptions is set. Example: Response Maybe with
    /// ShowAllOptions false shows only Maybe, selected; with ShowAllOptions true it shows all
    /// three, with Maybe still selected.
    /// </summary>
    public virtual void InitializeResponseOption()
    {
        MainThread.BeginInvokeOnMainThread(() =>
        {
            IsLoadingYes = false;
            IsLoadingMaybe = false;
            IsLoadingNo = false;
            IsNotLoadingYes = !IsLoadingYes;
            IsNotLoadingMaybe = !IsLoadingMaybe;
            IsNotLoadingNo = !IsLoadingNo;
            ShowMoreOption = Response != EventAttendeeResponse.Unknown;
            ShowOptionYes = (Response == EventAttendeeResponse.Yes || ShowAllOptions);
            ShowOptionMaybe = (Response == EventAttendeeResponse.Maybe || ShowAllOptions);
            ShowOptionNo = (Response == EventAttendeeResponse.No || ShowAllOptions);
            OptionYesSelected = Response == EventAttendeeResponse.Yes;
            OptionMaybeSelected = Response == EventAttendeeResponse.Maybe;
            OptionNoSelected = Response == EventAttendeeResponse.No;
        });
    }
    /// <summary>
    /// Tapping the current answer expands or collapses the option set. Tapping a different one
    /// passes the request to ChangeAttendeeResponse and turns on that option's spinner. In this
    /// code only InitializeResponseOption turns the spinner off again.
    /// </summary>
    protected virtual void SelectResponseOption(EventAttendeeResponse option)
    {
        MainThread.BeginInvokeOnMainThread(() =>
        {
            if (Response == option)
            {
                ShowAllOptions = !ShowAllOptions;
                // This queues another main-thread pass, so the recalculated flags land after this
                // one finishes.
                InitializeResponseOption();
            }
            else
            {
                ChangeAttendeeResponse(this, option);
                if (option == EventAttendeeResponse.Yes)
                {
                    IsLoadingYes = true;
                    IsNotLoadingYes = !IsLoadingYes;
                }
                else if (option == EventAttendeeResponse.Maybe)
                {
                    IsLoadingMaybe = true;
                    IsNotLoadingMaybe = !IsLoadingMaybe;
                }
                else
                {
                    // Also reached for any option other than Yes or Maybe, although the three
                    // commands only pass Yes, Maybe or No.
                    IsLoadingNo = true;
                    IsNotLoadingNo = !IsLoadingNo;
                }
            }

        });

    }
    #endregion
}

public partial class CalendarEventLoadMore : BaseCalendarEventItem { }
public partial class CalendarPastEventLoadMore : BaseCalendarEventItem { }
public class CalendarHeaderItem : BaseCalendarEventItem
{
    /// <summary>
    /// Defaults to 100 unless a caller sets a different height.
    /// </summary>
    public int Height { get; set; } = 100;
}
public class CalendarEmptyItem : BaseCalendarEventItem
{
    /// <summary>
    /// Placeholder shown for today when nothing is scheduled. The date parts are read from the
    /// current clock on every access.
    /// </summary>
    public string? DateWeekDay
    {
        get => LocalizationResourceManager.Instance["Today"].ToString();
    }
    public string? DateMonth
    {
        get => DateTime.Now.ToString("MMM").ToUpper();
    }
    public string? DateMonthDay
    {
        get => DateTime.Now.ToString("dd");
    }
    /// <summary>
    /// The initializer runs once at construction, so unlike DateWeekDay the message does not follow
    /// a later change of language.
    /// </summary>
    public string Message { get; set; } = LocalizationResourceManager.Instance["NothingScheduledToday"].ToString();
}
