namespace LanvaNix.Features.Schedules.Model;

public static class DayCalendarUtil
{
    public const int DaysInWeek = 7;
}

/// <summary>A day of the schedule.</summary>
public class ScheduleDay
{
    public DateTime Date { get; set; }
}

/// <summary>A day cell of the week or month calendar.</summary>
public class CalendarDay : ScheduleDay
{
    public int Id { get; set; }

    /// <summary>The position in the calendar's list of days.</summary>
    public int Index { get; set; }

    /// <summary>The calendar row (week) the day stands in.</summary>
    public int Row => Index / DayCalendarUtil.DaysInWeek;

    /// <summary>Where the day falls against the shown period.</summary>
    public DayType DayType { get; set; }

    /// <summary>Where the day falls against the shown month.</summary>
    public DayType MonthDayType { get; set; }

    public int DayMarkerCount { get; set; }

    public bool HasMarkerOnSameRow { get; set; }

    public bool IsSelected { get; set; }

    public bool IsInSameMonthAsSelectedDay { get; set; }

    /// <summary>Selects the day (the bool forces a refresh).</summary>
    public Action<CalendarDay, bool> SelectAction { get; set; }
}

public class MonthDay : CalendarDay
{
}

public class WeekDay : CalendarDay
{
}
