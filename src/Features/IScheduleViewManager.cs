/*
 * Contract through which schedule logic drives its view: busy and error states, reloading month
 * and week day lists and carousel days, label text, the toolbar, and collapsing to week view.
 * InvokeActionOnMainThread lets background work hand these view updates back to the UI thread.
 */
using LanvaNix.Features.Schedules.Model;

namespace LanvaNix.Features;

public interface IScheduleViewManager
{
    IPageViewManager PageViewManager { get; set; }
    void IsBusy(bool isBusy);
    void OnLoadingError(Exception ex);
    void ReloadMonthCalendar(IList<CalendarDay> monthDays, int midMonthIndex, bool forceRefresh);
    void ReloadWeekCalendar(IList<CalendarDay> weekDays, int midWeekIndex, bool forceRefresh);
    void UpdateToolbarView();
    void InvokeActionOnMainThread(Action action);
    void CollapseToWeekView();
    void ReloadMonthLabel(string calendarLabelText);
    void RefreshSelectedDayLabel(string formattedDate);
    void ReloadCarouselItems(IList<CarouselDay> carouselDays);
}
