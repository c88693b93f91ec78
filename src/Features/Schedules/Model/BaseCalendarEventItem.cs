using LanvaNix._Common.Cells.Models;
using LanvaNix.Services.Models;

namespace LanvaNix.Features.Schedules.Model;

/// <summary>An event row of the team's schedule with its attendees.</summary>
public class BaseCalendarEventItem : ViewItem
{
    public Event Event { get; set; }

    public List<EventAttendeeItem> Attendees { get; set; }

    public EventAttendeeSection AttendeeSection { get; set; }

    public bool ShowAttendeeList { get; set; }

    public bool ShowAttendeeOption { get; set; }
}
