/*
 * Holds fixed English texts for the schedule screens' loading, empty and error states, and builds
 * the empty-day message by filling one template with a relative-day word or a date. A record pairs
 * a zero-state's texts with its button callback.
 */
using System;

namespace LanvaNix.Features.Schedules;

public static class ScheduleStringUtil
{
    public static string LoadingTitleText => "Hang tight, we're on it!";
    public static string LoadingDetailsText => "We're doing some digital gymnastics\nto get your data.Stay tuned!";
    public static string NothingTodayTitleText => "Enjoy your day off!";
    /// <summary>
    /// {0} is filled with "today", "yesterday", "tomorrow" or a formatted date.
    /// </summary>
    public static string NothingTodayDetailsText => "Nothing scheduled for {0}.";

    public static string TodayText => "today";
    public static string YesterdayText => "yesterday";
    public static string TomorrowText => "tomorrow";
    public static string RefreshText => "Refresh";

    public static string ErrorTitleText => "Whoops!";
    public static string ErrorDetailsText => "Looks like something went wrong";

    public static string InternetErrorTitleText => "Your internet took a timeout!";
    public static string InternetErrorDetailsText => "Looks like you lost your network connection.";

    public static string GetNothingTodayDetailsFormattedText(DateTime dateTime)
    {
        // Only calendar dates are compared, so the argument's time of day never matters.
        var today = DateTime.Today;
        if (dateTime.Date == today)
        {
            return string.Format(NothingTodayDetailsText, TodayText);
        }

        if (dateTime.Date == today.AddDays(-1))
        {
            return string.Format(NothingTodayDetailsText, YesterdayText);
        }

        if (dateTime.Date == today.AddDays(1))
        {
            return string.Format(NothingTodayDetailsText, TomorrowText);
        }

        // Dates in another year keep the year ("MMMM d, yyyy"), while same-year dates show month
        // and day only, with month names from the current culture.
        return dateTime.Year != today.Year ?
            string.Format(NothingTodayDetailsText, dateTime.ToString("MMMM d, yyyy")) :
            string.Format(NothingTodayDetailsText, dateTime.ToString("MMMM d"));
    }
}

public record ZeroStateSchedule(ScheduleZeroState State, string Title, string Subtitle, string ButtonText, Action ButtonAction);
