/*
 * Drives the schedule screen: it keeps the selected date, filter and month offset, and builds the
 * three-week strip, the month grid and the three-day carousel from them. Every rebuild pushes its
 * result to the view manager on the main thread. LoadAsync loads time zones first, because event
 * wrappers need them, then resets to today. That reset flows through ChangeSelectedDate,
 * RefreshSelection, RefreshWeekData and RefreshMonthData, and a changed month grid starts
 * FetchDataIfNeededAsync. After Dispose the view manager is null, and every view call becomes a
 * no-op.
 */
using System.Collections.Concurrent;
using LanvaNix.Common;
using LanvaNix.ExtensionMethods;
using LanvaNix.Features.Schedules.Model;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.Models;

namespace LanvaNix.Features;

public partial class ScheduleViewModel : IDisposable
{
    /// <summary>
    /// Resolved from the locator on every access.
    /// </summary>
    protected CalendarService CalendarService => Locator.GetService<CalendarService>();
    protected IScheduleViewManager? viewManager;
    protected IList<CalendarDay>? weekDays;
    protected IList<CalendarDay>? monthDays;
    protected IList<CarouselDay>? carouselDays;
    protected List<SETimeZone> seTimeZones = new();

    public ScheduleViewModel(IScheduleViewManager viewManager)
    {
        this.viewManager = viewManager;
    }

    public virtual void Load()
    {
        // Runs LoadAsync on the thread pool without awaiting it.
        Task.Run(LoadAsync);
    }

    protected virtual async Task LoadAsync()
    {
        IsBusy(true);
        if (PagerManager != null)
        {
            // Registers this view model with the pager view model, which the RSVP flow goes
            // through.
            PagerManager.CalendarViewModel = this;
        }

        try
        {
            // Must finish before ResetCalendar, because building wrappers reads seTimeZones.
            await LoadTimeZonesAsync();
            ResetCalendar();
            InvokeOnMainThread(() => viewManager?.RefreshSelectedDayLabel($"{DateTime.Now.Day}"));
        }
        catch (Exception ex)
        {
            OnLoadingError(ex);
            LogError(ex);
        }

        // Runs after both success and failure, so the busy indicator is always cleared.
        InvokeOnMainThread(() => viewManager?.UpdateToolbarView());
        IsBusy(false);
    }

    protected virtual async Task LoadTimeZonesAsync()
    {
        seTimeZones = await CalendarService.GetTimeZonesAsync(false);
    }

    protected IPageViewManager? PagerManager => viewManager?.PageViewManager;
    public bool IsTeamSchedule => PagerManager?.ViewModel?.Team != null;
    protected string? TeamId => PagerManager?.ViewModel?.Team?.Id;
    public DateTime SelectedDate { get; protected set; }
    public CalendarFilterType Filter { get; protected set; }
    public string CalendarLabelText { get; protected set; }
    public int MonthIndex { get; protected set; }

    public virtual void RefreshSelection(bool forceRefresh)
    {
        // Zeroing MonthIndex re-centres the month grid on the selected date.
        MonthIndex = 0;
        RefreshWeekData(forceRefresh);
    }

    public virtual void RefreshMonthSelection()
    {
        MonthIndex = 0;
        RefreshMonthData(true);
    }

    protected virtual void RefreshWeekData(bool forceRefresh)
    {
        // The order matters. The week strip comes first, then the month grid, which may start a
        // fetch, then the carousel. Each one reads eventList as it is at that moment.
        weekDays = GetThreeWeeksData();
        InvokeOnMainThread(() => viewManager?.ReloadWeekCalendar(weekDays, MiddleWeekRowIndex, forceRefresh));
        RefreshMonthData(forceRefresh);
        RefreshCarouselData();
    }

    protected virtual void RefreshMonthData(bool forceRefresh)
    {
        var monthData = GetThreeMonthDataUsingIndex(MonthIndex);
        // Despite the name, this is true when the grid's first day differs from the previous
        // grid's, or when either grid is missing. It must be computed before monthDays is
        // replaced.
        var isInRange = !AreSameDay(monthData?.FirstOrDefault(),
            monthDays?.FirstOrDefault());

        monthDays = monthData;
        InvokeOnMainThread(() => viewManager?.ReloadMonthCalendar(monthDays, MiddleMonthRowIndex, forceRefresh));
        UpdateMonthLabelIdNeeded();
        if (isInRange)
        {
            // The fetch runs in the background. Markers already built do not change when it
            // completes, except on the first load.
            Task.Run(FetchDataIfNeededAsync);
        }
    }

    /// <summary>
    /// The Sunday of the middle week, i.e. the first day marked Current.
    /// </summary>
    public virtual CalendarDay? MidWeekFirstDay =>
        weekDays?.FirstOrDefault(x => x.DayType == DayType.Current && x.Date.DayOfWeek == DayOfWeek.Sunday);

    /// <summary>
    /// The first of the middle month. It drives the month label and the fetch record key.
    /// </summary>
    public virtual CalendarDay? MidMonthFirstDay =>
        monthDays?.FirstOrDefault(x => x.DayType == DayType.Current && x.Date.Day == 1);

    public virtual int MiddleWeekRowIndex => MidWeekFirstDay?.Index ?? 0;
    public virtual int MiddleMonthRowIndex => MidMonthFirstDay?.Row ?? 0;
    public virtual bool IsSelectedDateToday => AreSameDay(SelectedDate, DateTime.Now);
    public virtual bool IsFiltering => Filter != CalendarFilterType.Default;

    protected virtual void RefreshCarouselData()
    {
        carouselDays = GetCarouselData();
        InvokeOnMainThread(() => viewManager?.ReloadCarouselItems(carouselDays));
    }

    protected virtual void UpdateMonthLabelIdNeeded()
    {
        // The full month name and year. The label is only pushed to the view when its text
        // changes.
        var monthLabelText = $"{MidMonthFirstDay?.Date:MMMM yyyy}";
        if (monthLabelText != CalendarLabelText)
        {
            CalendarLabelText = monthLabelText;
            InvokeOnMainThread(() => viewManager?.ReloadMonthLabel(CalendarLabelText));
        }
    }

    protected virtual bool AreSameDay(ScheduleDay day1, ScheduleDay day2)
    {
        return AreSameDay(day1?.Date, day2?.Date);
    }

    /// <summary>
    /// Ignores the time of day by comparing Year and DayOfYear. A null on either side gives false.
    /// </summary>
    protected virtual bool AreSameDay(DateTime? day1, DateTime? day2)
    {
        if (!day1.HasValue || !day2.HasValue)
        {
            return false;
        }

        if (day1.Value.Year == day2.Value.Year)
        {
            return day1.Value.DayOfYear == day2.Value.DayOfYear;
        }

        return false;
    }

    protected virtual void LogError(Exception ex)
    {
    }

    protected virtual void OnLoadingError(Exception ex)
    {
        InvokeOnMainThread(() => { viewManager?.OnLoadingError(ex); });
    }

    protected virtual void IsBusy(bool isBusy)
    {
        InvokeOnMainThread(() => { viewManager?.IsBusy(isBusy); });
    }

    /// <summary>
    /// Does nothing once viewManager is null, for example after Dispose.
    /// </summary>
    protected virtual void InvokeOnMainThread(Action action)
    {
        viewManager?.InvokeActionOnMainThread(() => { action?.Invoke(); });
    }

    protected virtual IList<CalendarDay>? GetThreeMonthDataUsingIndex(int index)
    {
        // Example: the grid starts on the Sunday on or before the first of the previous month,
        // e.g. 3 days back when that first is a Wednesday. It ends 41 days after the Sunday on or
        // before the first of the next month. Both ends line up with whole Sunday-to-Saturday
        // weeks, so the cell count is a multiple of seven.
        var currentMonth = SelectedDate.AddMonths(index);

        var fineFirstMonth = currentMonth.AddMonths(-1);
        var firstDay = new DateTime(fineFirstMonth.Year, fineFirstMonth.Month, 1);
        while (firstDay.DayOfWeek != DayOfWeek.Sunday)
        {
            firstDay = firstDay.AddDays(-1);
        }

        var finalLastMonth = fineFirstMonth.AddMonths(2);
        var lastDay = new DateTime(finalLastMonth.Year, finalLastMonth.Month, 1);
        while (lastDay.DayOfWeek != DayOfWeek.Sunday)
        {
            lastDay = lastDay.AddDays(-1);
        }
        
        // 41 more days make six full weeks from that Sunday, so the next month is always fully
        // shown.
        var lastDayShowing = lastDay.AddDays(41);

        var totalCalendarDaysToShow = ((lastDayShowing - firstDay).Days) + 1;
        
        // currentMonth is the reference for both day-type functions, so cells are marked Previous,
        // Current or Next by month.
        var days = GenerateDays<MonthDay>(currentMonth, firstDay, totalCalendarDaysToShow, GetMonthDayType, GetMonthDayType);
        days = MarkRowsWithDayMarkers(days);
        return days;
    }

    /// <summary>
    /// Get the past, current and next week worth of generated days
    /// </summary>
    protected virtual IList<CalendarDay>? GetThreeWeeksData()
    {
        // Keeps SelectedDate's time of day. All three weeks carry the same offset, so the
        // week-type comparisons still line up.
        var currentWeekStart = SelectedDate;
        while (currentWeekStart.DayOfWeek != DayOfWeek.Sunday)
        {
            currentWeekStart = currentWeekStart.AddDays(-1);
        }

        var firstDay = currentWeekStart.AddDays(-7);
        // One second short of 21 days, so (lastDay - firstDay).Days is 20 and the count below is
        // 21 cells.
        var lastDay = firstDay.AddDays(21).AddSeconds(-1);
        var totalCalendarDaysToShow = (lastDay - firstDay).Days + 1;
        var days = GenerateDays<WeekDay>(currentWeekStart, firstDay, totalCalendarDaysToShow, GetMonthDayType, GetWeekDayType);
        days = MarkRowsWithDayMarkers(days);
        return days;
    }

    protected virtual IList<CalendarDay> MarkRowsWithDayMarkers(IList<CalendarDay> days)
    {
        // Two passes: first collect every row that has a marker in any cell, then flag every cell
        // in those rows. Rows are index / DaysInWeek. The list is changed in place and returned.
        var rowsWithMarkers = new HashSet<int>();

        for (var index = 0; index < days.Count; index++)
        {
            if (days[index].DayMarkerCount > 0)
            {
                rowsWithMarkers.Add(index / DayCalendarUtil.DaysInWeek);
            }
        }

        for (var i = 0; i < days.Count; i++)
        {
            days[i].HasMarkerOnSameRow = rowsWithMarkers.Contains(i / DayCalendarUtil.DaysInWeek);
        }

        return days;
    }

    protected virtual IList<CalendarDay>? GenerateDays<T>(
        DateTime periodStart,
        DateTime startDate,
        int totalDays,
        Func<DateTime, DateTime, DayType> monthDayTypeFunc,
        Func<DateTime, DateTime, DayType> dayTypeFunc)
        where T : CalendarDay, new()
    {
        return Enumerable
            .Range(0, totalDays)
            .Select(i => GenerateDay<T>(periodStart, startDate.AddDays(i), i, monthDayTypeFunc, dayTypeFunc))
            .Cast<CalendarDay>()
            .ToList();
    }

    protected virtual T GenerateDay<T>
        (DateTime periodStart,
         DateTime day,
         int index,
         Func<DateTime, DateTime, DayType> monthDayTypeFunc,
         Func<DateTime, DateTime, DayType> dayTypeFunc)
        where T : CalendarDay, new()
    {
        var calendarDay = new T
        {
            Id = day.DayOfYear + day.Year,
            Date = day,
            DayMarkerCount = GetEventCountByDay(day),
            MonthDayType = monthDayTypeFunc(day, periodStart),
            DayType = dayTypeFunc(day, periodStart),
            IsSelected = IsSelected(day),
            Index = index,
            SelectAction = OnDaySelected,
            IsInSameMonthAsSelectedDay = CompareDayToSelected(day)
        };

        return calendarDay;
    }

    protected virtual bool CompareDayToSelected(DateTime day)
    {
        // Compares the month number only.
        return SelectedDate.Month == day.Month;
    }

    protected virtual IList<CarouselDay> GetCarouselData()
    {
        var list = new List<CarouselDay>();
        // Yesterday, the selected day and tomorrow, with Index 0, 1 and 2. UpdateRsvpEventData
        // relies on the selected day being at position 1.
        for (var i = -1; i <= 1; i++)
        {
            var currentDay = SelectedDate.AddDays(i);

            list.Add(new CarouselDay
            {
                Date = currentDay,
                Index = i + 1,
                Events = GetOrFetchEventList(currentDay),
                UpdateEvents = GetOrFetchEventList
            });
        }

        return list;
    }

    protected virtual void OnDaySelected(CalendarDay day, bool forceRefresh)
    {
        ChangeSelectedDate(day.Date, forceRefresh); //onless it is a refresh it will not refresh if the date is the same
    }

    protected virtual void CollapseToWeekView()
    {
        InvokeOnMainThread(() => viewManager?.CollapseToWeekView());
    }

    protected virtual bool IsSelected(DateTime date)
    {
        if (date.Year == SelectedDate.Year)
        {
            return date.DayOfYear == SelectedDate.DayOfYear;
        }
        
        return false;
    }

    protected virtual DayType GetWeekDayType(DateTime date, DateTime currentWeekStart)
    {
        // Half-open seven-day windows around the given week start. Any date outside the previous
        // and current weeks, including earlier dates, is Next.
        var currentWeekEnd = currentWeekStart.AddDays(DayCalendarUtil.DaysInWeek);
        var previousWeekStart = currentWeekStart.AddDays(-DayCalendarUtil.DaysInWeek);
        if (date >= previousWeekStart && date < currentWeekStart)
        {
            return DayType.Previous;
        }

        if (date >= currentWeekStart && date < currentWeekEnd)
        {
            return DayType.Current;
        }

        return DayType.Next;
    }

    protected virtual DayType GetMonthDayType(DateTime date, DateTime currentMonth)
    {
        // Compares year first and then month, so the day within the month does not matter.
        if (date.Year < currentMonth.Year || (date.Year == currentMonth.Year && date.Month < currentMonth.Month))
        {
            return DayType.Previous;
        }

        if (date.Year > currentMonth.Year || (date.Year == currentMonth.Year && date.Month > currentMonth.Month))
        {
            return DayType.Next;
        }

        return DayType.Current;
    }

    protected virtual void MoveWeek(int week)
    {
        var daysInWeek = DayCalendarUtil.DaysInWeek * week;
        MoveDays(daysInWeek, false);
    }

    protected virtual void MoveDays(int daysToMove, bool forceRefresh)
    {
        var newSelectedDate = SelectedDate.AddDays(daysToMove);
        ChangeSelectedDate(newSelectedDate, forceRefresh);
    }

    public virtual void ChangeSelectedDate(DateTime newDate, bool forceRefresh)
    {
        // Moving SelectedDate one day ahead makes the same-day check below fail, so a forced
        // refresh always rebuilds. Example: forcing today sets tomorrow first, sees a change, then
        // stores today and refreshes.
        if (forceRefresh)
        {
            SelectedDate = newDate.AddDays(1);
        }

        var isDateChanged = !AreSameDay(SelectedDate, newDate);
        if (isDateChanged)
        {
            SelectedDate = newDate;
            RefreshSelection(forceRefresh);
        }

        // Runs whether or not the date changed.
        CollapseToWeekView();
    }
    
    public virtual void HardResetCalendar()
    {
        // Clears everything so the next load behaves like the first. fetchDataInfos and the loaded
        // date bounds are kept, but a null eventList makes the next fetch take the whole grid
        // window again.
        SelectedDate = DateTime.Now;
        Filter = CalendarFilterType.Default;
        weekDays = null;
        monthDays = null;
        carouselDays = null;
        MonthIndex = 0;
        hasLoadedData = false;
        eventList = null;
    }

    public virtual void ResetCalendar()
    {
        ChangeSelectedDate(DateTime.Now, true);
    }

    public virtual void MoveDay(ScrollDirection direction, bool forceRefresh = false)
    {
        // Any direction other than Forward or Back does nothing.
        if (direction == ScrollDirection.Forward)
        {
            MoveDays(1, forceRefresh);
            return;
        }

        if (direction == ScrollDirection.Back)
        {
            MoveDays(-1, forceRefresh);
        }
    }

    public virtual void MoveWeek(ScrollDirection direction)
    {
        if (direction == ScrollDirection.Forward)
        {
            MoveWeek(1);
            return;
        }

        if (direction == ScrollDirection.Back)
        {
            MoveWeek(-1);
        }
    }

    public virtual void MoveMonth(ScrollDirection direction)
    {
        if (direction == ScrollDirection.Forward)
        {
            // Only MonthIndex moves. SelectedDate, the week strip and the carousel stay the same,
            // and the month rebuild may start a fetch for the new grid.
            MonthIndex++;
            RefreshMonthData(false);

            return;
        }

        if (direction == ScrollDirection.Back)
        {
            MonthIndex--;
            RefreshMonthData(false);
        }
    }

    public virtual void Dispose()
    {
        // Later view calls pass through InvokeOnMainThread's null check and do nothing.
        viewManager = null!;
    }
}
