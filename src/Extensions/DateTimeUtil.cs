/*
 * Converts between Unix seconds, DateTimeOffset and the API's ISO-style string with milliseconds
 * and an offset.
 */
using System;
namespace LanvaNix.Extensions;

public static class DateTimeUtil
{
    public static DateTimeOffset UnixSecondsToDateTime(this long seconds)
    {
        return DateTimeOffset.FromUnixTimeSeconds(seconds);
    }

    public static string DateTimeToApiString(this DateTime dateTime)
    {
        return dateTime.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz");
    }

    public static DateTime? ApiStringToLocalDateTime(this string value)
    {
        if(DateTime.TryParse(value, out var dt))
            return dt.ToLocalTime();

        return null;
    }
}
