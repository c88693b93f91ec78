/*
 * What a schedule shows with nothing to list: no events, loading, generic error, no connection,
 * loading the next week.
 */
namespace LanvaNix.Features.Schedules;

public enum ScheduleZeroState
{
    NoEvents,
    Loading,
    GenericError,
    NoInternetError,
    LoadingForNextWeek
}
