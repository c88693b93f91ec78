/*
 * Keeps an in-memory cache of calendar events for the month grid and the three-day carousel, and
 * fills it from CalendarService. FetchDataIfNeededAsync widens the cached date range as the
 * visible month grid moves, and refetches the whole grid window once a month's fetch record is
 * missing, failed or older than cacheTimeSpan. GetOrFetchEventListAsync refreshes a three-day
 * window around a carousel day and reports the results, or a zero state, through a callback on the
 * main thread. Both fetch paths merge under eventListLock by copying eventList to a list, editing
 * it, sorting it and swapping in a new bag. Before the first fetch completes, carousel requests
 * show only cached data and stay in the loading state.
 */
using System.Collections.Concurrent;
using LanvaNix.Common;
using LanvaNix.ExtensionMethods;
using LanvaNix.Features.Schedules;
using LanvaNix.Features.Schedules.Model;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.Models;
using Event = LanvaNix.Services.Models.Event;

namespace LanvaNix.Features;

public partial class ScheduleViewModel : IDisposable
{
    /// <summary>
    /// Set once the first FetchDataIfNeededAsync pass has finished. Until then the carousel path
    /// neither calls the service nor shows the "no events" state.
    /// </summary>
    protected bool hasLoadedData;
    /// <summary>
    /// Inclusive bounds of the dates eventList covers. Both change only in FetchDataIfNeededAsync,
    /// and OnEventAdded uses them to decide whether a new event belongs in the cache.
    /// </summary>
    protected DateTime startDateDataLoaded;
    protected DateTime endDateDataLoaded;
    /// <summary>
    /// Null means nothing has been loaded yet. Every merge builds a fresh bag and assigns it,
    /// instead of adding to the existing one.
    /// </summary>
    protected ConcurrentBag<EventWrapper>? eventList;
    /// <summary>
    /// Two minutes: the age limit for both the per-month fetch records and each wrapper's
    /// LastUpdate.
    /// </summary>
    protected TimeSpan cacheTimeSpan = new(0, 2, 0);
    /// <summary>
    /// Keyed by month text in "MMM-yyyy" form. Each entry records when a fetch for that month
    /// started and whether it succeeded.
    /// </summary>
    protected ConcurrentDictionary<string, WrapperFetchDataInfo> fetchDataInfos = new();
    /// <summary>
    /// Guards the copy-edit-replace sequence on eventList, so the grid fetch and the carousel fetch
    /// cannot drop each other's merges.
    /// </summary>
    private readonly object eventListLock = new();

    protected virtual async Task FetchDataIfNeededAsync()
    {
        try
        {
            // The current month grid, built by RefreshMonthData, sets the window to cover. The
            // branches below may narrow firstDay or lastDay to only the uncovered part.
            var firstDay = monthDays?.FirstOrDefault()?.Date;
            var lastDay = monthDays?.LastOrDefault()?.Date;
            var index = 0;
            var newData = false;
            var isCacheExpired = false;

            if (eventList != null)
            {
                var startDate = startDateDataLoaded;
                var endDate = endDateDataLoaded;

                // Comparisons against a null nullable date are false. Example: the cache starts on
                // day D and the grid now starts 7 days earlier, so the fetch covers firstDay
                // through D-1 and the start moves back. Because of the else-if, each call extends
                // only one side.
                if (startDate > firstDay)
                {
                    lastDay = startDate.AddDays(-1);
                    startDateDataLoaded = firstDay!.Value;
                    newData = true;
                    index = -1;
                }
                else if (lastDay > endDate)
                {
                    firstDay = endDate.AddDays(1);
                    endDateDataLoaded = lastDay!.Value;
                    newData = true;
                    index = 1;
                }
            }
            else
            {
                // First load: the whole grid window becomes the covered range. The null-forgiving
                // Value assumes monthDays has already been built.
                startDateDataLoaded = firstDay!.Value;
                endDateDataLoaded = lastDay!.Value;
                newData = true;
            }

            if (!newData)
            {
                // The range is already covered, so check the records for the months before, of and
                // after SelectedDate. A missing record, a failed one, or one older than two
                // minutes (3 minutes > 2) sets isCacheExpired. The whole unchanged
                // firstDay..lastDay window is then refetched.
                for (var i = -1; i <= 1; i++)
                {
                    var key = $"{(SelectedDate.Date.AddMonths(i)):MMM-yyyy}";
                    if (fetchDataInfos.TryGetValue(key, out var cachedInfo))
                    {
                        if (cachedInfo.Successful && DateTime.Now - cachedInfo.DataFetched <= cacheTimeSpan)
                        {
                            continue;
                        }

                        isCacheExpired = true;
                        break;
                    }

                    isCacheExpired = true;
                    break;
                }

                newData = isCacheExpired;
            }

            if (newData)
            {
                // The month this fetch is filed under: MidMonthFirstDay's month shifted by index.
                // That is -1 for an earlier extension, +1 for a later one and 0 otherwise.
                var key = $"{(MidMonthFirstDay!.Date.AddMonths(index))
                    :MMM-yyyy}";
                // Stamped before the request, so DataFetched is the start time. The catch below
                // only flips Successful, which makes the next check treat the month as expired.
                var fetchDataInfo = new WrapperFetchDataInfo
                {
                    DataFetched = DateTime.Now,
                    Successful = true
                };
                try
                {
                    var localData = new List<Event>();
                    if (!IsTeamSchedule)
                    {
                        localData = await CalendarService
                            .GetListOfEvents(firstDay!.Value, lastDay!.Value);
                    }
                    else
                    {
                        localData = await CalendarService
                            .GetListOfEventByTeam(TeamId!, firstDay!.Value, lastDay!.Value);
                    }

                    lock (eventListLock)
                    {
                        // The bag may still be null on the first load.
                        eventList ??= new ConcurrentBag<EventWrapper>();
                        var currentEvents = eventList.ToList();
                        // A refresh replaces the window's old events, so changed or deleted events
                        // drop out. An extension fetches dates outside the cached range, so its
                        // events are simply appended.
                        if (isCacheExpired)
                        {
                            currentEvents.RemoveAll(x =>
                                x.Event?.StartDateTime >= firstDay && x.Event?.StartDateTime <= lastDay);
                        }

                        // The (item, index) Select overload gives each wrapper its position in the
                        // service result as Index.
                        var newEvents = localData?.Select(GetEventWrapper).ToList() ?? new List<EventWrapper>();
                        currentEvents.AddRange(newEvents);
                        var allEvents = currentEvents.OrderBy(x => x.Event.StartDateTime).ToList();
                        eventList = new ConcurrentBag<EventWrapper>(allEvents);
                    }
                }
                catch (Exception)
                {
                    fetchDataInfo.Successful = false;
                }
                
                // The first load and a refresh record the shared fetchDataInfo for all three
                // months around SelectedDate. An extension records only its own month.
                if (!hasLoadedData || isCacheExpired)
                {
                    for (var i = -1; i <= 1; i++)
                    {
                        key = $"{(SelectedDate.Date.AddMonths(i)):MMM-yyyy}";
                        fetchDataInfos[key] = fetchDataInfo;
                    }
                }
                else
                {
                    fetchDataInfos[key] = fetchDataInfo;
                }
            }

            if (!hasLoadedData)
            {
                // The first completed pass rebuilds the week grid, month grid and carousel from
                // the now-filled cache. The flag is set afterwards.
                RefreshSelection(false);
                hasLoadedData = true;
            }
        }
        catch (Exception ex)
        {
            // Runs under Task.Run with nobody awaiting it, so failures are reported here instead
            // of thrown.
            ex.ReportNonFatalException();
        }
    }

    /// <summary>
    /// Wraps an event with tap and RSVP handlers and stamps LastUpdate with the current time, which
    /// the carousel staleness check reads later. The time-zone start comes from seTimeZones, which
    /// LoadAsync fills before any grid is built.
    /// </summary>
    protected virtual EventWrapper GetEventWrapper(Event eventItem, int index)
    {
        var wrapper = new EventWrapper(eventItem, OnRsvpTapped, OnItemEventTapped)
        {
            EventTime = eventItem.EventTimeFormatted(),
            LastUpdate = DateTime.Now,
            Index = index,
            StartDateTimeInTimeZone = eventItem.StartDateTimeInTimeZone(seTimeZones)!.Value
        };

        return wrapper.Initialize();
    }

    protected virtual void OnItemEventTapped(Event eventItem)
    {
        LanvaNix._Common.Utils.Navigation.NavigateTo(Routes.GetInstance().EventDetailsRoute,
            LanvaNix.Features.EventDetailsQueryProperty.Create(eventItem), true);
    }

    protected virtual void OnRsvpTapped(Event eventItem)
    {
        PagerManager?.ViewModel?.OnRsvpTapped(eventItem, UpdateRsvpEventData);
    }

    /// <summary>
    /// Works only when exactly three carousel days exist, and edits only the middle one, the
    /// selected day. The new attendee takes the Name and IsMyPersona of the attendee it replaces
    /// and goes first in the list. Only the first wrapper with a matching event Id is updated and
    /// redrawn.
    /// </summary>
    protected virtual void UpdateRsvpEventData(EventAttendee newAttendee, EventAttendee attendeeToRemove)
    {
        if (newAttendee == null || attendeeToRemove == null || carouselDays?.Count != 3)
        {
            return;
        }

        var dayToUpdate = carouselDays[1];
        for (var index = 0; index < dayToUpdate.Events.Count; index++)
        {
            var eventWrapper = dayToUpdate.Events[index];
            if (eventWrapper.Event.Id != newAttendee.EventId)
            {
                continue;
            }

            newAttendee.Name = attendeeToRemove.Name;
            newAttendee.IsMyPersona = attendeeToRemove.IsMyPersona;

            if (eventWrapper.Event?.EventAttendees != null)
            {
                eventWrapper.Event.EventAttendees.Remove(attendeeToRemove);
                eventWrapper.Event.EventAttendees.Insert(0, newAttendee);
            }

            eventWrapper.Initialize();
            dayToUpdate.RefreshItemInPositionAction(index);
            return;
        }
    }

    /// <summary>
    /// Reads only the cache and never calls the service. The day runs from midnight to one tick
    /// before the next midnight, matching is done by IsEventMatchingCriteria, and results are
    /// ordered by Index. With no cache the result is an empty list.
    /// </summary>
    protected virtual List<EventWrapper> GetOrFetchEventList(DateTime date)
    {
        var startDateTime = date.Date;
        var endDateTime = startDateTime.AddDays(1).AddTicks(-1);

        var result = eventList?.Where(x => IsEventMatchingCriteria(x, startDateTime, endDateTime))
            .OrderBy(x => x.Index)
            .ToList();

        result ??= new List<EventWrapper>();

        return result;
    }

    protected virtual bool IsEventMatchingCriteria(EventWrapper eventToCheck, DateTime rangeStart, DateTime rangeEnd)
    {
        // Both bounds are inclusive and compare the time-zone-adjusted start, not the raw
        // StartDateTime.
        if (eventToCheck.StartDateTimeInTimeZone < rangeStart ||
            eventToCheck.StartDateTimeInTimeZone > rangeEnd)
        {
            return false;
        }

        // With the Default filter every event in range passes. Otherwise the event's type must
        // equal the filter's type.
        return !IsFiltering || Filter.ConvertToEventType() == eventToCheck.Event.GetEventType();
    }

    protected virtual void GetOrFetchEventList(CarouselDay carouselDay, Action<List<DayWrapper>> callback,
        CancellationToken token, bool firstTime)
    {
        // Fire-and-forget entry point that CarouselDay.UpdateEvents is bound to. The returned task
        // is not observed.
        Task.Run(() => GetOrFetchEventListAsync(carouselDay, callback, token, firstTime));
    }

    protected virtual async Task GetOrFetchEventListAsync(CarouselDay carouselDay, Action<List<DayWrapper>> callback,
        CancellationToken token, bool firstTime)
    {
        if (token.IsCancellationRequested)
        {
            return;
        }

        // If the carousel day already shows events, SetZeroState sends them back unchanged, so the
        // loading state does not blank them.
        SetZeroState(carouselDay, ScheduleZeroState.Loading, callback);

        // A three-day window: from the start of the previous day to the last tick of the next day.
        var startDateTime = carouselDay.Date.Date.AddDays(-1);
        var endDateTime = carouselDay.Date.Date.AddDays(2).AddTicks(-1);

        // The first cached event in the window stands in for the whole window's freshness. An
        // empty window always counts as stale.
        var eventWrapper =
            eventList?.FirstOrDefault(x => x.Event?.StartDateTime >= startDateTime &&
                                           x.Event?.StartDateTime <= endDateTime);
        var needToFetchMore = false;
        if (eventWrapper != null)
        {
            var timeSpan = DateTime.Now - eventWrapper.LastUpdate;
            if (timeSpan > cacheTimeSpan)
            {
                needToFetchMore = true;
            }
        }
        else
        {
            needToFetchMore = true;
        }

        // Before the first grid fetch completes, nothing is fetched here, so the two paths do not
        // both load at startup.
        if (needToFetchMore && hasLoadedData)
        {
            try
            {
                var localData = new List<Event>();
                if (!IsTeamSchedule)
                {
                    localData = await CalendarService
                        .GetListOfEvents(startDateTime, endDateTime);
                }
                else
                {
                    localData = await CalendarService
                        .GetListOfEventByTeam(TeamId!, startDateTime, endDateTime);
                }
            
                var events = localData?.Select(GetEventWrapper).ToList() ?? new List<EventWrapper>();
                lock (eventListLock)
                {
                    // The window's old events are removed before the fresh ones are added, so
                    // events deleted on the server disappear from the cache.
                    var currentEvents = eventList?.ToList() ?? new List<EventWrapper>();
                    currentEvents.RemoveAll(x =>
                        x.Event?.StartDateTime >= startDateTime &&
                        x.Event?.StartDateTime <= endDateTime);
                    currentEvents.AddRange(events);
                    var allEvents = currentEvents.OrderBy(x => x.Event.StartDateTime).ToList();
                    eventList = new ConcurrentBag<EventWrapper>(allEvents);
                }
            }
            catch (Exception ex)
            {
                // A failed request is reported and the method goes on to show whatever is cached.
                ex.ReportNonFatalException();
            }
        }

        // Checked again because the request may finish after the carousel has moved on.
        if (token.IsCancellationRequested)
        {
            return;
        }

        // Applies the active filter and day bounds, so a day with cached events that are all
        // filtered out also ends in the "no events" branch.
        var result = GetOrFetchEventList(carouselDay.Date.Date);

        if (result?.Count > 0)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // OfType keeps only entries that are DayWrapper instances before handing them to
                // the view.
                callback?.Invoke(result.OfType<DayWrapper>().ToList());
            });
        }
        else if (hasLoadedData)
        {
            // The refresh button reruns this method with the same token and callback. Its task is
            // not awaited.
            Action refreshAction = () => GetOrFetchEventListAsync(carouselDay, callback, token, firstTime);
            // If the first load has not finished, nothing is sent and the loading state stays.
            SetZeroState(carouselDay, ScheduleZeroState.NoEvents, callback, refreshAction);
        }
    }

    protected virtual int GetEventCountByDay(DateTime day)
    {
        // Counts filtered events, so markers follow the active filter. The count is capped at
        // three, e.g. 5 events give 3 markers.
        var eventListOnDay = GetOrFetchEventList(day)?.Count ?? 0;
        if (eventListOnDay > 3)
        {
            return 3;
        }

        return eventListOnDay;
    }

    protected virtual void SetZeroState(
        CarouselDay? carouselDay,
        ScheduleZeroState zeroState,
        Action<List<DayWrapper>>? callback,
        Action? refreshAction = null)
    {
        var wrappers = new List<DayWrapper>();
        // A null day means the caller has no specific day, so a single LoadingForNextWeek
        // placeholder without a date is sent.
        if (carouselDay != null)
        {
            // Existing events win over the requested zero state, so a zero state is only shown on
            // a day with no events.
            if (carouselDay?.Events?.Count > 0)
            {
                wrappers.AddRange(carouselDay.Events);
            }
            else
            {
                wrappers.Add(new ZeroStateEventWrapper
                {
                    State = CreateScheduleZeroState(zeroState, carouselDay.Date, refreshAction)
                });
            }
        }
        else
        {
            wrappers.Add(new ZeroStateEventWrapper
            {
                State = CreateScheduleZeroState(ScheduleZeroState.LoadingForNextWeek, null, refreshAction)
            });
        }

        InvokeOnMainThread(() =>
        {
            callback?.Invoke(wrappers);
        });
    }

    /// <summary>
    /// Maps a zero state to its title, details and button texts. The Loading state gets an empty
    /// button text. Any state without its own case, including LoadingForNextWeek, falls to the
    /// generic error texts with a refresh button.
    /// </summary>
    protected virtual ZeroStateSchedule CreateScheduleZeroState(
        ScheduleZeroState state,
        DateTime? date = null,
        Action? callback = null)
    {
        ZeroStateSchedule zeroState;
        switch (state)
        {
            case ScheduleZeroState.Loading:
                zeroState = new ZeroStateSchedule(state, ScheduleStringUtil.LoadingTitleText, ScheduleStringUtil.LoadingDetailsText, string.Empty, callback);
                break;
            case ScheduleZeroState.NoEvents:
                // The details text is formatted with the given day, or today when none is given.
                zeroState = new ZeroStateSchedule(state, ScheduleStringUtil.NothingTodayTitleText, ScheduleStringUtil.GetNothingTodayDetailsFormattedText(date ?? DateTime.Now), ScheduleStringUtil.RefreshText, callback);
                break;
            case ScheduleZeroState.NoInternetError:
                zeroState = new ZeroStateSchedule(state, ScheduleStringUtil.InternetErrorTitleText, ScheduleStringUtil.InternetErrorDetailsText, ScheduleStringUtil.RefreshText, callback);
                break;
            default:
                zeroState = new ZeroStateSchedule(state, ScheduleStringUtil.ErrorTitleText, ScheduleStringUtil.ErrorDetailsText, ScheduleStringUtil.RefreshText, callback);
                break;
        }

        return zeroState;
    }
}
