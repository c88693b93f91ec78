namespace LanvaNix.Features.Schedules.Model;

public static class DayCalendarUtil
{
    public const int DaysInWeek = 7;
}
