/*
 * Extension methods that turn event, attendee, game-status and time-zone data into display
 * strings, colors, images, sort keys and API codes. The time formatters first check the TBD,
 * all-day, cancelled and postponed states, in that order, and only then format start and end
 * times. Attendee helpers rank responses with one shared response-order table, so the current
 * user's attendee rows come out in a fixed order. Team lookups pick the first principal whose type
 * is "team"; the async game-team lookup asks a resolved team service for both teams at once.
 * Time-zone helpers shorten and order a list of US zones and mark one list item as selected.
 */
using System.Collections.ObjectModel;
using System.Security.Cryptography;
using System.Text;
using CommunityToolkit.Maui.Core;
using Microsoft.Extensions.DependencyInjection;
using LanvaNix._Common.Cells.Models;
using LanvaNix._Common.Components;
using LanvaNix._Common.Utils;
using LanvaNix.Features;
using static LanvaNix.Features.Frequency;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.Model;
using LanvaNix.Services.Models;

namespace LanvaNix.ExtensionMethods;

public static class EventExtensions
{
    /// <summary>
    /// Sort rank for each response code: "yes" first, then "no", "maybe" and "no_response". These
    /// keys are the same strings that EventAttendeeResponseToStringCode produces, so a code written
    /// by that method always finds its rank here.
    /// </summary>
    private static readonly Dictionary<string, int> EventResponseOrder = new()
    {
        { "yes", 0 },
        { "no", 1 },
        { "maybe", 2 },
        { "no_response", 3 }
    };
    
    /// <summary>
    /// Builds a local-time range such as "9:30 - 11 AM". A TBD time takes precedence over all-day,
    /// and both take precedence over a cancelled or postponed status, so an all-day cancelled event
    /// shows the all-day text. Only the end part gets an AM/PM suffix.
    /// </summary>
    public static string EventTimeFormatted(this Event value)
    {
        if (value.TbdTime)
        {
            return AppResources.Tbd;
        }

        if (value.AllDayEvent != null && value.AllDayEvent.Value)
        {
            return AppResources.AllDay;
        }

        if (value.EventStatus == EventStatus.Cancelled)
        {
            return AppResources.Cancelled;
        }

        if (value.EventStatus == EventStatus.Postponed)
        {
            return AppResources.Postponed;
        }

        // Both times go through ConvertToLocalTime before formatting. A null start or end becomes
        // an empty string, which can leave a bare " - 11 AM".
        var startTimeStr = FormatDateTime(value.StartDateTime.ConvertToLocalTime());
        var endTimeStr = FormatDateTime(value.EndDateTime.ConvertToLocalTime(), includeAmPm: true);

        return startTimeStr + " - " + endTimeStr;
    }

    /// <summary>
    /// Writes whole hours without minutes and maps the 24-hour clock onto 12 hours. For example,
    /// 13:00 gives "1", 00:00 gives "12", 13:45 gives "1:45", and with includeAmPm 13:45 gives
    /// "1:45 PM". Returns an empty string when the value is null.
    /// </summary>
    private static string FormatDateTime(DateTime? dateTime, bool includeAmPm = false)
    {
        if (dateTime == null)
        {
            return string.Empty;
        }

        string timeString;
        if (dateTime.Value.Minute == 0)
        {
            // Hour 0 and hour 12 both give 0 modulo 12, so both are shown as 12 rather than 0.
            var hour = dateTime.Value.Hour % 12 == 0 ? 12 : dateTime.Value.Hour % 12;
            timeString = $"{hour}";
        }
        else
        {
            timeString = dateTime.Value.ToString("h:mm");
        }

        // Append AM/PM only if specified
        if (includeAmPm)
        {
            // Hours from 12 through 23 count as PM, so noon shows "12 PM" and midnight shows "12
            // AM".
            timeString += dateTime.Value.Hour >= 12 == true ? " PM" : " AM";
        }

        return timeString;
    }
    
    /// <summary>
    /// Same precedence of special states as EventTimeFormatted. The times here are first converted
    /// into the event's own zone through the supplied zone list, and the zone's name is added when
    /// it differs from the device zone. Example: 14:00 to 15:30 in another zone gives "2 - 3:30 PM"
    /// followed by that zone's standard or daylight name.
    /// </summary>
    public static string EventTimeFormattedInTimeZone(this Event value, List<SETimeZone?>? seTimesZones)
    {
        if (value.TbdTime)
        {
            return AppResources.Tbd;
        }

        if (value.AllDayEvent != null && value.AllDayEvent.Value)
        {
            return AppResources.AllDay;
        }

        if (value.EventStatus == EventStatus.Cancelled)
        {
            return AppResources.Cancelled;
        }

        if (value.EventStatus == EventStatus.Postponed)
        {
            return AppResources.Postponed;
        }

        var startTime = value.StartDateTimeInTimeZone(seTimesZones);
        var endTime = value.EndDateTimeInTimeZone(seTimesZones);

        var startTimeStr = string.Empty;
        var endTimeStr = string.Empty;
        var timeZoneStr = string.Empty;
       
        TimeZoneInfo? eventTimeZoneInfo = null;
        
        // Looks the event's zone identifier up in the system zones. If the lookup throws
        // TimeZoneNotFoundException, eventTimeZoneInfo stays null and no zone name is appended.
        try
        {
            eventTimeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(value.LocalTimezone);
        }
        catch (TimeZoneNotFoundException _)
        {
           var currentTimeZone = seTimesZones?.FirstOrDefault(x =>
                                     x.Identifier.Equals(value.LocalTimezone, StringComparison.InvariantCultureIgnoreCase) ||
                                     x.Name.Equals(value.LocalTimezone, StringComparison.InvariantCultureIgnoreCase))
                                 ; 
        }
        
        // The zone name is shown only when the system lookup succeeded, a start time exists, and
        // the event zone's Id differs from the device's local zone Id.
        var isShowTimezone = eventTimeZoneInfo != null && startTime != null &&
                             TimeZoneInfo.Local is not null &&
                             TimeZoneInfo.Local.Id != eventTimeZoneInfo.Id;

        if (isShowTimezone)
        {
            // Picks the daylight or standard name according to whether the start time falls in
            // daylight saving time in the event's zone. The end time is not checked.
            timeZoneStr = eventTimeZoneInfo!.IsDaylightSavingTime(startTime!.Value)
                ? eventTimeZoneInfo.DaylightName
                : eventTimeZoneInfo.StandardName;
        }

        if (startTime != null)
        {
            if (startTime.Value.Minute == 0)
            {
                // Works like FormatDateTime: 0 becomes 12 and hours above 12 drop by 12. For
                // example, 14:00 gives "2", while 12:00 stays "12". The start part never carries
                // AM/PM.
                var hourStr = startTime.Value.Hour == 0 ? 12 : startTime.Value.Hour;
                if (hourStr > 12)
                {
                    hourStr -= 12;
                }
                
                startTimeStr = hourStr.ToString();
            }
            else
            {
                startTimeStr = $"{startTime.Value:h:mm}";
            }
        }

        if (endTime != null)
        {
            if (endTime.Value.Minute == 0)
            {
                // Whole-hour end times leave out the minutes, for example "5 PM". Otherwise the
                // result looks like "5:15 PM". The "tt" designator comes from the current culture.
                endTimeStr = $"{endTime.Value:h tt}";
            }
            else
            {
                endTimeStr = $"{endTime.Value:h:mm tt}";
            }
        }


        // Trim drops the trailing space when there is no zone name. It also drops the separator's
        // spaces when both times are missing, leaving just "-".
        return $"{startTimeStr} - {endTimeStr} {timeZoneStr}".Trim();
    }

    /// <summary>
    /// Returns null when there is no start. Otherwise the conversion to the event's LocalTimezone
    /// is left to DateTimeInTimeZone, which also receives the zone list.
    /// </summary>
    public static DateTime? StartDateTimeInTimeZone(this Event value, List<SETimeZone?>? seTimeZones)
    {
        if (value.StartDateTime == null)
        {
            return null;
        }

        return value.StartDateTime.Value.DateTimeInTimeZone(value.LocalTimezone, seTimeZones);
    }

    /// <summary>
    /// Same as StartDateTimeInTimeZone, but for the end time.
    /// </summary>
    public static DateTime? EndDateTimeInTimeZone(this Event value, List<SETimeZone?>? seTimeZones)
    {
        if (value.EndDateTime == null)
        {
            return null;
        }

        return value.EndDateTime.Value.DateTimeInTimeZone(value.LocalTimezone, seTimeZones);
    }

    /// <summary>
    /// Takes the name from the first principal whose type is "team", compared case-insensitively.
    /// Returns null when there is no such principal or it has no attributes.
    /// </summary>
    public static string EventTeamName(this Event value)
    {
        var teamPrincipal = value.Principals.FirstOrDefault(x => x.Type.Equals("team", StringComparison.InvariantCultureIgnoreCase));
        return teamPrincipal?.ExtendedAttributes?.Name!;
    }

    /// <summary>
    /// Derives an avatar color from the team principal's primary color. Falls back to gray when any
    /// link in the chain is missing.
    /// </summary>
    public static Color EventTeamColor(this Event value)
    {
        var teamPrincipal = value.Principals.FirstOrDefault(x => x.Type.Equals("team", StringComparison.InvariantCultureIgnoreCase));
        return teamPrincipal?.ExtendedAttributes?.PrimaryColor?.GetTeamAvatarColor() ?? Colors.Gray;
    }

    /// <summary>
    /// Builds one display item per attendee of the current user, in the order GetMyEventAttendees
    /// gives. Each item gets an avatar with initials as a placeholder and both callbacks. All
    /// response options are shown only when no response has been recorded yet.
    /// </summary>
    public static List<EventAttendeeItem> Attendees(this Event value, Action<EventAttendeeItem>? showAttendeeMoreOptions,
        Action<EventAttendeeItem, EventAttendeeResponse> changeAttendeeResponse, int avatarSize = 72)
    {
        var eventAttendee = value.GetMyEventAttendees()
            .Select(x =>
            {
                var item = new EventAttendeeItem
                {
                    Attendee = x,
                    FullName = x.Name,
                    AttendeeImageModel = new AvatarComponentModel
                    {
                        BackgroundColor = ColorUtil.GetColorFromResource("PrimaryLight"),
                        ImageUrl = x.Headshot?.ImageUrls?.Medium,
                        HeightRequest = avatarSize,
                        HasShadow = false,
                        PlaceholderLetters = x.Name.GetInitials()
                    },
                    ShowSeparatorLine = true,
                    ShowAllOptions = x.GetEventAttendeeResponse() == EventAttendeeResponse.Unknown,
                    ShowAttendeeMoreOptions = showAttendeeMoreOptions,
                    ChangeAttendeeResponse = changeAttendeeResponse
                };
                // Runs after the item is fully built, so the callbacks and the attendee are
                // already set when the response options are initialized.
                item.InitializeResponseOption();
                return item;
            })
            ?.ToList();

        // Every row gets a separator line except the final one, so no line hangs under the bottom
        // of the list.
        var last = eventAttendee?.LastOrDefault();
        if (last != null)
        {
            last.ShowSeparatorLine = false;
        }

        return eventAttendee!;
    }

    /// <summary>
    /// Converts a response code to its sort rank, ignoring case and surrounding spaces. For
    /// example, " Maybe " becomes "maybe", which has rank 2. Null and unknown codes get
    /// int.MaxValue, so they sort last.
    /// </summary>
    public static int GetEventResponseOrder(this string? response)
    {
        if (response == null)
        {
            return int.MaxValue;
        }

        response = response.Trim().ToLower();
        return EventResponseOrder.TryGetValue(response, out var order) ? order : int.MaxValue;
    }

    /// <summary>
    /// Keeps the non-null attendees that belong to the current user and sorts them by response
    /// rank. DistinctBy keeps the first entry per PersonaId. Because OrderBy is stable, a persona
    /// listed with both "no" and "yes" keeps its "yes" entry. Returns an empty list when the event
    /// has no attendee list.
    /// </summary>
    public static List<EventAttendee> GetMyEventAttendees(this Event value)
    {
        return value.EventAttendees?
                .Where(x => x != null && x.IsMyPersona)
                .OrderBy(x => GetEventResponseOrder(x.Response))
                .DistinctBy(x => x.PersonaId)
                .ToList() ??
               new List<EventAttendee>();
    }

    /// <summary>
    /// Returns null for any type other than Event or Game.
    /// </summary>
    public static string GetEventTypeName(this EventType value)
    {
        return value switch
        {
            EventType.Event => LocalizationResourceManager.Instance["Event"].ToString(),
            EventType.Game => LocalizationResourceManager.Instance["Game"].ToString(),
            _ => null!
        };
    }

    /// <summary>
    /// Finds which of the two game teams the user is connected to as admin, rostered member or fan,
    /// and prefers Team1 when both qualify. Ids are trimmed, and blank ids are skipped. Returns
    /// null when there are no game details or usable ids, when the team service cannot be resolved,
    /// when neither team qualifies, or when any step throws; exceptions are reported as non-fatal.
    /// </summary>
    public static async Task<TSTeam?> GetMyGameTeamAsync(this Event teamsEvent)
    {
        try
        {
            var gameDetails = teamsEvent?.GameDetails;
            if (gameDetails is null)
            {
                return null;
            }

            var team1Id = gameDetails.Team1?.Id?.Trim();
            var team2Id = gameDetails.Team2?.Id?.Trim();

            var hasTeam1Id = !string.IsNullOrWhiteSpace(team1Id);
            var hasTeam2Id = !string.IsNullOrWhiteSpace(team2Id);


            if (hasTeam1Id || hasTeam2Id)
            {
                var teamService = Locator.Current.GetService<TeamService>();
                if (teamService is null)
                {
                    return null;
                }

                // Completed null tasks stand in for a team without an id, so Task.WhenAll can
                // await both slots in the same way.
                var getTeam1Task = Task.FromResult<TSTeam?>(null);
                var getTeam2Task = Task.FromResult<TSTeam?>(null);

                if (hasTeam1Id)
                {
                    getTeam1Task = teamService.GetTeamByIdAsync(team1Id!);
                }

                if (hasTeam2Id)
                {
                    getTeam2Task = teamService.GetTeamByIdAsync(team2Id!);
                }

                // Both team requests are already running, so this waits for them together rather
                // than one after the other. The awaits that follow only read the finished results.
                await Task.WhenAll(getTeam1Task, getTeam2Task);

                var team1 = await getTeam1Task;
                var team2 = await getTeam2Task;

                // Return team1 if the user has a relevant association with it
                if (await IsRelevantTeamAsync(team1))
                {
                    return team1;
                }

                // Otherwise return team2 if the user has a relevant association with it
                if (await IsRelevantTeamAsync(team2))
                {
                    return team2;
                }
            }
        }
        catch (Exception ex)
        {
            ex.ReportNonFatalException("GetMyGameTeamAsync");
        }

        return null;

        async Task<bool> IsRelevantTeamAsync(TSTeam? team)
        {
            if (team is null)
            {
                return false;
            }

            // The async admin check runs first. The rostered and fan checks run only if it returns
            // false.
            return await team.IsTeamAdminAsync() || team.IsRostered() || team.IsFan();
        }
    }

    /// <summary>
    /// Returns the team object of the first team-type principal, or null when there is none.
    /// </summary>
    public static TSTeam? EventTeam(this Event value)
    {
        var team = value.Principals.FirstOrDefault(x => x.Type.Equals("team", StringComparison.InvariantCultureIgnoreCase));
        return team?.Team;
    }

    /// <summary>
    /// This and the next three methods tolerate a null event, a null principal list and null types.
    /// The arrival time defaults to 0 when it is missing.
    /// </summary>
    public static int GameArrivalTime(this Event? value)
    {
        var teamPrincipal = value?.Principals?.FirstOrDefault(x => x.Type?.Equals("team", StringComparison.InvariantCultureIgnoreCase) ?? false);
        return teamPrincipal?.ExtendedAttributes?.ArrivalTime ?? default;
    }

    public static Principal? GetEventTeamPrincipal(this Event? value)
    {
        var teamPrincipal =
            value?.Principals?.FirstOrDefault(x => x.Type?.Equals("team", StringComparison.InvariantCultureIgnoreCase) ?? false);
        return teamPrincipal;
    }

    public static string? GetTeamUniform(this Event? value)
    {
        var teamPrincipal = value.GetEventTeamPrincipal();
        return teamPrincipal?.ExtendedAttributes?.Uniform;
    }

    public static string? GetTeamPrivateNotes(this Event? value)
    {
        var teamPrincipal = value.GetEventTeamPrincipal();
        return teamPrincipal?.ExtendedAttributes?.PrivateNotes;
    }

    /// <summary>
    /// Matches "yes", "maybe" and "no" regardless of case. Any other value, including null or
    /// "no_response", counts as Unknown.
    /// </summary>
    public static EventAttendeeResponse GetEventAttendeeResponse(this EventAttendee eventAttendee)
    {
        if (eventAttendee.Response?.Equals("yes", StringComparison.InvariantCultureIgnoreCase) == true)
        {
            return EventAttendeeResponse.Yes;
        }
        
        if (eventAttendee.Response?.Equals("maybe", StringComparison.InvariantCultureIgnoreCase) == true)
        {
            return EventAttendeeResponse.Maybe;
        }
        
        if (eventAttendee.Response?.Equals("no", StringComparison.InvariantCultureIgnoreCase) == true)
        {
            return EventAttendeeResponse.No;
        }

        return EventAttendeeResponse.Unknown;
    }
    
    /// <summary>
    /// The reverse of the codes read by GetEventAttendeeResponse. Any value other than Yes, No or
    /// Maybe becomes "no_response".
    /// </summary>
    public static string EventAttendeeResponseToStringCode(this EventAttendeeResponse response)
    {
        return response switch
        {
            EventAttendeeResponse.Yes => "yes",
            EventAttendeeResponse.No => "no",
            EventAttendeeResponse.Maybe => "maybe",
            _ => "no_response"
        };
    }
    
    /// <summary>
    /// Fixed English labels; unlike the status helpers below, these are not looked up in the
    /// localization resources.
    /// </summary>
    public static string EventAttendeeResponseString(this EventAttendeeResponse response)
    {
        return response switch
        {
            EventAttendeeResponse.Yes => "Yes",
            EventAttendeeResponse.Maybe => "Maybe",
            EventAttendeeResponse.No => "No",
            _ => "No Response"
        };
    }

    /// <summary>
    /// Returns no image for Unknown or other values, so callers must allow for null.
    /// </summary>
    public static ImageSource? GetEventAttendeeResponseImageSource(this EventAttendeeResponse response)
    {
        return response switch
        {
            EventAttendeeResponse.Yes => ImageResourceManager.Instance.YesStatusFilled,
            EventAttendeeResponse.Maybe => ImageResourceManager.Instance.MaybeStatusFilled,
            EventAttendeeResponse.No => ImageResourceManager.Instance.NoStatusFilled,
            _ => null
        };
    }

    /// <summary>
    /// Scheduled maps to the localized "Game" label here. GameStatusFormattedString maps it to
    /// "Scheduled" instead. Values outside the listed cases give null.
    /// </summary>
    public static string EventGameStatusToString(this EventGameStatus response)
    {
        return response switch
        {
            EventGameStatus.Canceled => LocalizationResourceManager.Instance["Cancelled"].ToString(),
            EventGameStatus.Delayed => LocalizationResourceManager.Instance["Delayed"].ToString(),
            EventGameStatus.Final => LocalizationResourceManager.Instance["Final"].ToString(),
            EventGameStatus.InProgress => LocalizationResourceManager.Instance["InProgress"].ToString(),
            EventGameStatus.Postponed => LocalizationResourceManager.Instance["Postponed"].ToString(),
            EventGameStatus.Scheduled => LocalizationResourceManager.Instance["Game"].ToString(),
            _ => null!
        };
    }
    
    public static string GameStatusFormattedString(this EventGameStatus response)
    {
        return response switch
        {
            EventGameStatus.Canceled => LocalizationResourceManager.Instance["Cancelled"].ToString(),
            EventGameStatus.Delayed => LocalizationResourceManager.Instance["Delayed"].ToString(),
            EventGameStatus.Final => LocalizationResourceManager.Instance["Final"].ToString(),
            EventGameStatus.InProgress => LocalizationResourceManager.Instance["InProgress"].ToString(),
            EventGameStatus.Postponed => LocalizationResourceManager.Instance["Postponed"].ToString(),
            EventGameStatus.Scheduled => LocalizationResourceManager.Instance["Scheduled"].ToString(),
            _ => null!
        };
    }

    /// <summary>
    /// Localized status label; values other than the three listed give null.
    /// </summary>
    public static string EventStatusToString(this EventStatus status)
    {
        return status switch
        {
            EventStatus.Cancelled => LocalizationResourceManager.Instance["Cancelled"].ToString(),
            EventStatus.Postponed => LocalizationResourceManager.Instance["Postponed"].ToString(),
            EventStatus.Scheduled => LocalizationResourceManager.Instance["Scheduled"].ToString(),
            _ => null!
        };
    }

    /// <summary>
    /// Lower-case status codes; values other than the three listed give null.
    /// </summary>
    public static string EventStatusCode(this EventStatus status)
    {
        return status switch
        {
            EventStatus.Cancelled => "cancelled",
            EventStatus.Postponed => "postponed",
            EventStatus.Scheduled => "scheduled",
            _ => null!
        };
    }

    /// <summary>
    /// Final maps to the code "completed", and Canceled is written as "cancelled" to match the
    /// event status code.
    /// </summary>
    public static string EventGameStatusCode(this EventGameStatus status)
    {
        return status switch
        {
            EventGameStatus.Canceled => "cancelled",
            EventGameStatus.Postponed => "postponed",
            EventGameStatus.Delayed => "delayed",
            EventGameStatus.InProgress => "in_progress",
            EventGameStatus.Final => "completed",
            EventGameStatus.Scheduled => "scheduled",
            _ => null!
        };
    }

    /// <summary>
    /// Each status reads a named color resource. Values outside the listed cases give a null color.
    /// </summary>
    public static Color GetGameStatusColor(this EventGameStatus status)
    {
        return status switch
        {
            EventGameStatus.Canceled => ColorUtil.GetColorFromResource("GameStatusCanceled"),
            EventGameStatus.Delayed => ColorUtil.GetColorFromResource("GameStatusDelayed"),
            EventGameStatus.Final => ColorUtil.GetColorFromResource("GameStatusFinal"),
            EventGameStatus.InProgress => ColorUtil.GetColorFromResource("GameStatusInProgress"),
            EventGameStatus.Postponed => ColorUtil.GetColorFromResource("GameStatusPostponed"),
            EventGameStatus.Scheduled => ColorUtil.GetColorFromResource("GameStatusScheduled"),
            _ => null!
        };
    }
    
    /// <summary>
    /// Uses the game-status color resources, so a cancelled event and a cancelled game share the
    /// same color.
    /// </summary>
    public static Color GetEventStatusColor(this EventStatus status)
    {
        return status switch
        {
            EventStatus.Cancelled => ColorUtil.GetColorFromResource("GameStatusCanceled"),
            EventStatus.Postponed => ColorUtil.GetColorFromResource("GameStatusPostponed"),
            EventStatus.Scheduled => ColorUtil.GetColorFromResource("GameStatusScheduled"),
            _ => null!
        };
    }
    
    /// <summary>
    /// Only a case-insensitive "staff" gives Staff; every other role string maps to Player.
    /// </summary>
    public static RosterRole GetRosterRole(this RosterPersona roster)
    {
        if (roster.RosterRole.Equals("staff", StringComparison.InvariantCultureIgnoreCase))
        {
            return RosterRole.Staff;
        }

        return RosterRole.Player;
    }

    /// <summary>
    /// Unmatched values give an empty string rather than null.
    /// </summary>
    public static string RepeatsToString(this Repeats item)
    {
        return item switch
        {
            Repeats.Never => LocalizationResourceManager.Instance["Never"].ToString(),
            Repeats.Daily => LocalizationResourceManager.Instance["Daily"].ToString(),
            Repeats.Weekly => LocalizationResourceManager.Instance["Weekly"].ToString(),
            Repeats.Every2Weeks => LocalizationResourceManager.Instance["Every2Weeks"].ToString(),
            Repeats.Monthly => LocalizationResourceManager.Instance["Monthly"].ToString(),
            _ => string.Empty
        };
    }

    /// <summary>
    /// Hashes the UTF-8 bytes with SHA-256 and reads the first 8 bytes as a signed 64-bit number.
    /// The same string always gives the same number on the same machine, but the result can be
    /// negative. BitConverter follows the machine's byte order.
    /// </summary>
    public static long ToLongHash(this string str)
    {
        using (var sha256 = SHA256.Create())
        {
            var bytes = sha256.ComputeHash(Encoding.UTF8.GetBytes(str));
            var longNum = BitConverter.ToInt64(bytes, 0);
            return longNum;
        }
    }

    /// <summary>
    /// Compares the type string trimmed and in lower case. Null events, null types and unrecognized
    /// types all give Unknown.
    /// </summary>
    public static EventType GetEventType(this Event eventItem)
    {
        var type = (eventItem?.EventType?.Trim().ToLower()) ?? string.Empty;
        
        return type switch
        {
            "event" => EventType.Event,
            "game" => EventType.Game,
            _ => EventType.Unknown
        };
    }

    /// <summary>
    /// Only the Games and Events filters map to a concrete event type. Every other filter gives
    /// Unknown.
    /// </summary>
    public static EventType ConvertToEventType(this CalendarFilterType filterType)
    {
        return filterType switch
        {
            CalendarFilterType.Games => EventType.Game,
            CalendarFilterType.Events => EventType.Event,
            _ => EventType.Unknown
        };
    }

    /// <summary>
    /// Events show their own title. Games build a title from the team names, with "TBD" for a
    /// missing name. For example, a home Team1 "Hawks" against "Owls" gives "Hawks vs Owls", while
    /// an away Team1 gives "Hawks at Owls". A null event or unknown type gives an empty string.
    /// </summary>
    public static string EventTitle(this Event anEvent)
    {
        var eventType = anEvent?.GetEventType();
        switch (eventType)
        {
            case EventType.Event:
                return anEvent!.Title;
            case EventType.Game:
                var team1 = anEvent?.GameDetails?.Team1;
                var team2 = anEvent?.GameDetails?.Team2;
                var isHomeTeam = team1?.IsHomeTeam ?? false;                                
                return isHomeTeam ? $"{team1?.Name ?? "TBD"} vs {team2?.Name ?? "TBD"}" : $"{team1?.Name ?? "TBD"} at {team2?.Name ?? "TBD"}";
        }

        return string.Empty;
    }

    /// <summary>
    /// Keeps US zones whose identifier contains one of the listed city names, ignoring case. It
    /// then groups and orders them by offset, so the list runs from the lowest offset up, and zones
    /// with equal offsets keep their input order. A null input list gives an empty list.
    /// </summary>
    public static List<SETimeZone> GetUSTimeZoneShortList(this List<SETimeZone?> timeZones)
    {
        var usTimeZones = timeZones?
            .Where(t => t.CountryCode == "US" && 
                        (t.Identifier.Contains("York",StringComparison.InvariantCultureIgnoreCase) || 
                         t.Identifier.Contains("Chicago",StringComparison.InvariantCultureIgnoreCase) || 
                         t.Identifier.Contains("Denver",StringComparison.InvariantCultureIgnoreCase) || 
                         t.Identifier.Contains("Phoenix",StringComparison.InvariantCultureIgnoreCase) || 
                         t.Identifier.Contains("Angeles",StringComparison.InvariantCultureIgnoreCase) ||
                         t.Identifier.Contains("Juneau",StringComparison.InvariantCultureIgnoreCase) ||
                         t.Identifier.Contains("Honolulu",StringComparison.InvariantCultureIgnoreCase)))
            .GroupBy(t => t.Offset)
            ?.OrderBy(t => t.Key)
            .SelectMany(x => x)
            .ToList();

        return usTimeZones ?? new List<SETimeZone?>()!;
    }

    /// <summary>
    /// Marks as selected only the first time-zone item whose identifier matches, ignoring case, and
    /// clears all the others. Items that are not time-zone items are left alone. A blank identifier
    /// or an empty collection returns early and leaves the current selection as it is.
    /// </summary>
    public static void UpdateSelectedTimeZoneItem(this ObservableCollection<ViewItem> timeZonesViewItems, string targetIdentifier)
    {
        if (string.IsNullOrWhiteSpace(targetIdentifier) || timeZonesViewItems == null || timeZonesViewItems.Count == 0)
        {
            return; 
        }

        var found = false; 

        foreach (var item in timeZonesViewItems)
        {
            if (item is TimeZoneViewItem timeZoneItem)
            {
                if (!found && timeZoneItem.Value.Identifier.Equals(targetIdentifier, StringComparison.OrdinalIgnoreCase))
                {
                    timeZoneItem.Selected = true;
                    // After the first match, later items with the same identifier go to the else
                    // branch and are deselected, so at most one item ends up selected.
                    found = true; 
                }
                else
                {
                    timeZoneItem.Selected = false;
                }
            }
        }
    }
}
