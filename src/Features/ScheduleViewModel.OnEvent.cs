/*
 * Applies single-event and series changes to the cached event list without calling the service. An
 * add or update rebuilds the affected day: that day's events are pulled out, the wrapper is
 * inserted or replaced, Index is renumbered 0..n-1 in start order, and the list is merged back and
 * sorted. Series changes only mark every cached wrapper as stale, so the carousel path refetches.
 * Each handler ends by assigning a new bag and refreshing the views.
 */
using System.Collections.Concurrent;
using LanvaNix.ExtensionMethods;
using LanvaNix.Features.Schedules.Model;
using LanvaNix.Services.Models;

namespace LanvaNix.Features;

public partial class ScheduleViewModel
{
    public virtual void OnEventUpdated(Event? value)
    {
        if (value == null)
        {
            return;
        }

        try
        {
            // The event's day runs from midnight to 23:59, with both ends inclusive in the filters
            // below.
            var startDate = value.StartDateTime!.Value.Date;
            var endDate = startDate.AddDays(1).AddMinutes(-1);
            var currentList = eventList?.ToList() ?? new List<EventWrapper>();
            // Removes copies of this event that lie outside its new day, i.e. the event moved.
            // Example: moved from day A to day B, the A copy goes and movedCount is 1.
            var movedCount = currentList.RemoveAll(x => x.Event?.Id == value.Id && !(x.Event?.StartDateTime >= startDate && x.Event?.StartDateTime <= endDate));
            var eventsToUpdate = currentList.Where(x => x.Event?.StartDateTime >= startDate && x.Event?.StartDateTime <= endDate).ToList() ?? new List<EventWrapper>();
            currentList = currentList.Except(eventsToUpdate).ToList();
            if (movedCount > 0)
            {
                // A moved event has no copy on its new day yet, so one is added. An event not
                // found anywhere is neither added nor updated here.
                eventsToUpdate.Add(GetEventWrapper(value, 0));
            }

            // Swaps the first copy with a matching Id for a fresh wrapper, so the update's details
            // and LastUpdate replace the old ones.
            for (var i = 0; i < eventsToUpdate.Count; i++)
            {
                var eventToUpdate = eventsToUpdate[i];
                if (eventToUpdate.Event.Id == value.Id)
                {
                    var wrapper = GetEventWrapper(value, 0);
                    eventsToUpdate[i] = wrapper;
                    break;
                }
            }

            eventsToUpdate = eventsToUpdate.OrderBy(x => x.Event.StartDateTime).ToList();
            for(var i = 0; i < eventsToUpdate.Count; i++)
            {
                // The carousel orders a day's events by Index, so renumbering in start order keeps
                // the updated day sorted by time.
                eventsToUpdate[i].Index = i;
            }

            currentList.AddRange(eventsToUpdate);
            var allEvents = currentList.OrderBy(x => x.Event.StartDateTime).ToList();
            eventList = new ConcurrentBag<EventWrapper>(allEvents);
            // Only the carousel is rebuilt. Grid markers keep their earlier counts until the grids
            // are next built.
            RefreshCarouselData();
        }
        catch (Exception ex)
        {
            ex.ReportNonFatalException();
        }
    }

    public virtual void OnEventRemoved(Event? value)
    {
        if (value == null)
        {
            return;
        }

        var currentList = eventList?.ToList();
        if (currentList?.Count > 0)
        {
            try
            {
                // Only the first wrapper with the event's Id is removed.
                var eventToRemove = currentList.FirstOrDefault(x => x.Event?.Id == value.Id);
                if (eventToRemove != null)
                {
                    currentList.Remove(eventToRemove);
                }
                
                eventList = new ConcurrentBag<EventWrapper>(currentList);
                // Rebuilds the week grid, month grid and carousel, so day markers drop the removed
                // event.
                RefreshWeekData(false);
            }
            catch (Exception ex)
            {
                ex.ReportNonFatalException();
            }
        }
    }

    public virtual void OnEventAdded(Event? newEvent)
    {
        if (newEvent == null)
        {
            return;
        }

        try
        {
            // Events outside the cached range are skipped. They arrive with the next fetch that
            // covers their dates.
            var isInRange = newEvent.StartDateTime >= startDateDataLoaded &&
                            newEvent.StartDateTime <= endDateDataLoaded;
            if (isInRange)
            {
                var startDate = newEvent.StartDateTime!.Value.Date;
                var endDate = startDate.AddDays(1).AddMinutes(-1);
                var currentList = eventList?.ToList() ?? new List<EventWrapper>();
                var eventsToUpdate = currentList.Where(x => x.Event?.StartDateTime >= startDate && x.Event?.StartDateTime <= endDate).ToList() ?? new List<EventWrapper>();
                currentList = currentList.Except(eventsToUpdate).ToList();
                var wrapper = GetEventWrapper(newEvent, 0);
                eventsToUpdate.Add(wrapper);

                eventsToUpdate = eventsToUpdate.OrderBy(x => x.Event.StartDateTime).ToList();
                for(var i = 0; i < eventsToUpdate.Count; i++)
                {
                    eventsToUpdate[i].Index = i;
                }

                currentList.AddRange(eventsToUpdate);
                var allEvents = currentList.OrderBy(x => x.Event.StartDateTime).ToList();
                eventList = new ConcurrentBag<EventWrapper>(allEvents);
                RefreshWeekData(false);
            }
        }
        catch (Exception ex)
        {
            ex.ReportNonFatalException();
        }
    }

    public virtual void OnEventSerieAdded(SerieEvent? value)
    {
        if (value is null)
        {
            return;
        }

        try
        {
            var currentList = eventList?.ToList() ?? new List<EventWrapper>();
            foreach (var item in currentList)
            {
                // Thirty days back is far past the two-minute cacheTimeSpan, so
                // GetOrFetchEventListAsync treats every window as stale and refetches it. The
                // month records in fetchDataInfos are left as they are.
                item.LastUpdate = DateTime.Now.AddDays(-30);
            }

            eventList = new ConcurrentBag<EventWrapper>(currentList);
            RefreshWeekData(true);
        }
        catch (Exception ex)
        {
            ex.ReportNonFatalException();
        }
    }

    public virtual void OnEventSerieUpdated(SerieEvent? value)
    {
        if (value is null)
        {
            return;
        }

        try
        {
            var currentList = eventList?.ToList() ?? new List<EventWrapper>();
            foreach (var item in currentList)
            {
                // Same staleness marking as a series add: every wrapper is pushed thirty days into
                // the past.
                item.LastUpdate = DateTime.Now.AddDays(-30);
            }

            eventList = new ConcurrentBag<EventWrapper>(currentList);
            RefreshWeekData(true);
        }
        catch (Exception ex)
        {
            ex.ReportNonFatalException();
        }
    }
}
