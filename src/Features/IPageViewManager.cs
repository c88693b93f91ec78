/*
 * Contract exposing the schedule page and calendar view models plus a back-navigation action.
 */
namespace LanvaNix.Features;

public interface IPageViewManager
{
    SchedulePageViewModel ViewModel { get; set; }

    ScheduleViewModel CalendarViewModel { get; set; }

    void NavigateBack();
}
