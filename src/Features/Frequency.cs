namespace LanvaNix.Features;

/// <summary>How an event repeats: every day, week, second week or month, until End.</summary>
public class Frequency
{
    public enum Repeats
    {
        Never,
        Daily,
        Weekly,
        Every2Weeks,
        Monthly
    }

    /// <summary>A monthly event repeats on the same day of the month or the same week day.</summary>
    public enum Monthly
    {
        MonthDay,
        WeekDay
    }

    public Repeats Repeat { get; set; }

    public DateTime End { get; set; }

    /// <summary>Sunday first, as the week day switches of the page.</summary>
    public bool[] WeekDays { get; set; } = new bool[7];

    public Monthly MonthlyValue { get; set; }
}

public enum FrequencyOption
{
    None,
    Daily,
    Weekly,
    BiWeekly,
    Monthly
}
