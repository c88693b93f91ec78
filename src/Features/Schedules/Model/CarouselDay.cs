namespace LanvaNix.Features.Schedules.Model;

/// <summary>A page of the day carousel: the events of one day.</summary>
public class CarouselDay : ScheduleDay
{
    public int Index { get; set; }

    public List<EventWrapper> Events { get; set; }

    /// <summary>Loads the day's events and hands them to the callback.</summary>
    public Action<CarouselDay, Action<List<DayWrapper>>, CancellationToken, bool> UpdateEvents { get; set; }

    /// <summary>Redraws the event at a position after it changed.</summary>
    public Action<int> RefreshItemInPositionAction { get; set; }
}
