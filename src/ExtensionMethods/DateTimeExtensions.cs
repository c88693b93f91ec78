/*
 * Date and time helpers covering several tasks: a calendar-day comparison with the current local
 * date, the ordinal of a weekday within its month, time zone conversion that falls back to a table
 * of named offsets, and a compact label for chat timestamps.
 */
using System;
using LanvaNix.Services.Models;

namespace LanvaNix.ExtensionMethods;

public static class DateTimeExtensions
{
    public static bool IsToday(this DateTime value)
    {
        // Comparing day-month-year strings ignores the time of day and the Kind.
        return value.ToString("ddMMyyyy").Equals(DateTime.Now.ToString("ddMMyyyy"));
    }

    public static int GetDayOfWeekOccurrence(this DateTime date)
    {
        var firstOfMonth = new DateTime(date.Year, date.Month, 1);
        var FirstDayOfWeek = (int)firstOfMonth.DayOfWeek;
        var Day = (int)date.DayOfWeek;

        // Worked example: a month starts on Wednesday (3) and the date is the 14th, a Tuesday (2).
        // (14+3)/7 is 2, and the nonzero remainder raises it to 3. Because Tuesday comes before
        // Wednesday it drops to 2, so the 14th is the second Tuesday.
        var weekInMonth = ((date.Day + FirstDayOfWeek) / 7);
        if ((date.Day + FirstDayOfWeek) % 7 != 0)
        {
            weekInMonth++;
        }

        if (Day < FirstDayOfWeek)
        {
            weekInMonth--;
        }

        return weekInMonth;
    }

    public static DateTime? ConvertToLocalTime(this DateTime? dateTime)
    {
        if (dateTime.HasValue)
        {
            return TimeZoneInfo.ConvertTimeFromUtc(dateTime.Value, TimeZoneInfo.Local);
        }

        return null;
    }

    public static DateTime DateTimeInTimeZone(this DateTime dateTime, string timeZoneId, List<SETimeZone> seTimesZones)
    {
        TimeZoneInfo timeZone = null;
        try
        {
            timeZone = TimeZoneInfo.FindSystemTimeZoneById(timeZoneId);
        }
        catch (TimeZoneNotFoundException)
        {
            // If the system has no zone with this id, the list is searched by identifier or name.
            // A matching entry's offset string is added directly to the value, and with no match
            // or an unparseable offset the value is returned unchanged.
            var seTimeZone = seTimesZones?.FirstOrDefault(x => x.Identifier.Equals(timeZoneId, StringComparison.InvariantCultureIgnoreCase)
                                                     || x.Name.Equals(timeZoneId, StringComparison.InvariantCultureIgnoreCase));
            if (seTimeZone != null)
            {
                if (TimeSpan.TryParse(seTimeZone.Offset, out var timeZoneOffset))
                {
                    dateTime = dateTime.Add(timeZoneOffset);
                }
            }
        }

        if (timeZone != null)
        {
            if (TimeZoneInfo.Local.Id.Equals(timeZone?.Id))
            {
                dateTime = dateTime.ToLocalTime();
            }
            else
            {
                // An Unspecified value is treated as UTC before conversion.
                dateTime = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(dateTime.Kind == DateTimeKind.Unspecified ? DateTime.SpecifyKind(dateTime, DateTimeKind.Utc) : dateTime, timeZone.Id);
            }
        }

        return dateTime;
    }

    public static string FormatDateTimeForChat(this DateTime? dateTime)
    {
        if(!dateTime.HasValue || dateTime.Value == DateTime.MinValue || dateTime.Value.Year < 1900)
            return null;

        if (dateTime.Value.IsToday())
        {
            return dateTime.Value.ToString("t");
        }

        // Dates within seven days of now show the weekday name; older ones show the short date.
        var difference = DateTime.Now - dateTime.Value;

        if (difference.Days < 7)
        {
            return dateTime.Value.ToString("dddd");
        }

        return dateTime.Value.ToString("d");
    }
}
