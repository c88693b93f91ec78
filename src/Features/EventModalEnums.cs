/*
 * Enumerations for event details: attendee RSVP answers, the details tabs, and game status values.
 */
namespace LanvaNix.Features;
public enum EventAttendeeResponse
{
    Yes,
	Maybe,
	No,
	Unknown
}

public enum EventDetailsTab
{
	Details,
	Rsvps,
	Summary
}

public enum EventGameStatus
{
    Scheduled,
    Canceled,
    Postponed,
    Delayed,
    InProgress,
    Final,
    Unknown
}
