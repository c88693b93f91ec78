/*
 * Wraps the calendar, event, series, game and RSVP endpoints of ISECalendarRefitService in
 * virtual, task-returning methods. Most calls run inside GetHttpRequestResultAsync from
 * BaseRefitProviderService. List queries hand back the whole BaseResponse, while single-item calls
 * unwrap response?.Result, so a null response becomes a null result. DeleteEventAsync,
 * DeleteGameAsync and SendRsvpReminder call the API directly instead: the two deletes let
 * exceptions reach the caller, and the reminder discards them.
 */
using LanvaNix.Services.Models;

namespace LanvaNix.Services
{
    public class SECalendarRefitProviderServices : BaseRefitProviderService
    {
        /// <summary>
        /// API client every method forwards to; protected so derived providers can reach it.
        /// </summary>
        protected readonly ISECalendarRefitService api;

        public SECalendarRefitProviderServices(ISECalendarRefitService api)
        {
            this.api = api;
        }

        /// <summary>
        /// Defaults ask for page 1 of 40 events with attendees and triggered roster details
        /// included. The API method takes page and perPage before the start and end dates, so the
        /// arguments are reordered here.
        /// </summary>
        public virtual Task<BaseResponse<List<Event>>> GetCalendarEventsAsync(DateTime? dateTime = null, bool past = false, bool gamesOnly = false, bool includeFavorites = true, DateTime? startDateTime = null, DateTime? endDateTime = null, int page = 1, int perPage = 40, int includeTriggeredRosterDetails = 1,
            int showEventAttendees = 1)
        {
            return GetHttpRequestResultAsync(async () =>
            {
                var response = await api.GetCalendarEventsAsync(dateTime, past, gamesOnly, includeFavorites, page, perPage, startDateTime, endDateTime, includeTriggeredRosterDetails, showEventAttendees);
                return response;
            });
        }

        /// <summary>
        /// Team-scoped variant; unlike GetCalendarEventsAsync, its arguments reach the API in the
        /// order they are declared.
        /// </summary>
        public virtual Task<BaseResponse<List<Event>>> GetTeamCalendarEventsAsync(string teamId, DateTime? dateTime = null, DateTime? startDate = null, DateTime? endDate = null,
            bool past = false, bool gamesOnly = false, bool includeFavorites = true, int showEventAttendees = 1,
            int includeTriggeredRosterDetails = 1, int page = 1, int perPage = 40)
        {
            return GetHttpRequestResultAsync(async () =>
            {
                var response = await api.GetTeamCalendarEventsAsync(teamId, dateTime, startDate, endDate,
                    past, gamesOnly, includeFavorites, showEventAttendees, includeTriggeredRosterDetails, page, perPage);
                return response;
            });
        }

        /// <summary>
        /// Adapts a paged range query to the overload above: endRange becomes dateTime, startRange
        /// becomes startDate, no endDate is sent, and pageSize maps to perPage, while gamesOnly and
        /// includeFavorites keep their defaults.
        /// </summary>
        public virtual Task<BaseResponse<List<Event>>> GetTeamCalendarEventsAsync(string teamId, DateTime? startRange, DateTime? endRange, int? start,
            bool past, bool showHiddenItems, bool postGameReportCompleted, int page, int pageSize, int sequence, int version)
        {
            // endRange is the point the events are counted from: upcoming ones after it, or past ones (past) before it
            return GetTeamCalendarEventsAsync(teamId, endRange, startRange, null, past, page: page, perPage: pageSize);
        }

        /// <summary>
        /// Returns the event itself, or null when the response is null.
        /// </summary>
        public virtual async Task<Event> GetCalendarEventAsync(string teamId, string eventId)
        {
            return await GetHttpRequestResultAsync(async () =>
            {
                var response = await api.GetCalendarEventAsync(teamId, eventId, true, true);
                return response?.Result;
            });
        }

        /// <summary>
        /// Sends the RSVP update and returns the API's attendee object unchanged.
        /// </summary>
        public virtual Task<EventAttendee> UpadteEventAttendeeAsync(RsvpRequest request)
        {
            return GetHttpRequestResultAsync(async () =>
            {
                var response = await api.UpdateRSVPAsync(request);
                return response;
            });
        }

        /// <summary>
        /// A null response or Result becomes an empty list, so callers need no null check for that
        /// case.
        /// </summary>
        public virtual async Task<List<SETimeZone>> GetTimeZonesAsync()
        {
            return await GetHttpRequestResultAsync(async () =>
            {
                var response = await api.GetTimeZonesAsync();
                return response?.Result ?? new List<SETimeZone>();
            });
        }

        public virtual async Task<Event> CreateSingleEventAsync(string teamId, SingleEventRequest request)
        {
            return await GetHttpRequestResultAsync(async () =>
            {
                var response = await api.CreateSingleEventAsync(teamId, request);
                return response?.Result;
            });
        }

        /// <summary>
        /// Sends the request for eventId and returns the updated event from Result, or null when
        /// the response is null.
        /// </summary>
        public virtual async Task<Event> ModifySingleEventAsync(string teamId, string eventId, SingleEventRequest request)
        {
            return await GetHttpRequestResultAsync(async () =>
            {
                var response = await api.ModifySingleEventAsync(teamId, eventId, request);
                return response?.Result;
            });
        }

        /// <summary>
        /// Series counterpart of CreateSingleEventAsync, returning the created series from Result.
        /// </summary>
        public virtual async Task<SerieEvent> CreateSerieEventAsync(string teamId, SerieEventRequest request)
        {
            return await GetHttpRequestResultAsync(async () =>
            {
                var response = await api.CreateSeriesEventAsync(teamId, request);
                return response?.Result;
            });
        }

        public virtual async Task<SerieEvent> GetSerieEventAsync(string teamId, string serieEventId, bool addEvents)
        {
            return await GetHttpRequestResultAsync(async () =>
            {
                var response = await api.GetEventSerieAsync(teamId, serieEventId, addEvents);
                return response?.Result;
            });
        }

        /// <summary>
        /// The API takes request before eventId and addEvents, so the argument order differs from
        /// this signature; the updated series comes from Result.
        /// </summary>
        public virtual async Task<SerieEvent> ModifySerieEventAsync(string teamId, string serieEventId, string eventId, bool addEvents, SerieEventRequest request)
        {
            return await GetHttpRequestResultAsync(async () =>
            {
                var response = await api.ModifySeriesEventAsync(teamId, serieEventId, request, eventId, addEvents);
                return response?.Result;
            });
        }

        /// <summary>
        /// The typed result of GetHttpRequestResultAsync is returned as a plain Task, so the caller
        /// sees only completion or failure, not the response.
        /// </summary>
        public virtual Task DeleteSerieEventAsync(string teamId, string serieId, string eventId)
        {
            return GetHttpRequestResultAsync(async () =>
            {
                var response = await api.DeleteSeriesEventAsync(teamId, serieId, eventId);
                return response;
            });
        }

        /// <summary>
        /// Bypasses GetHttpRequestResultAsync, so any exception from the request surfaces in the
        /// awaiting caller.
        /// </summary>
        public virtual async Task DeleteEventAsync(string teamId, string eventId)
        {
            try
            {
                await api.DeleteEventAsync(teamId, eventId);
            }
            catch
            {
                // Let the caller know the event was not deleted
                throw;
            }
        }

        /// <summary>
        /// Posts the score and returns the updated event from Result, or null when the response is
        /// null.
        /// </summary>
        public virtual async Task<Event> AddGameScoreAsync(string teamId, string eventId, ScoreGameRequest request)
        {
            return await GetHttpRequestResultAsync(async () =>
            {
                var response = await api.AddGameScoreAsync(teamId, eventId, request);
                return response?.Result;
            });
        }

        public virtual async Task<Event> CreateGameAsync(string teamId, GameRequest request)
        {
            return await GetHttpRequestResultAsync(async () =>
            {
                var response = await api.CreateGameAsync(teamId, request);
                return response?.Result;
            });
        }

        public virtual async Task<Event> UpdateGameAsync(string teamId, string eventId, GameRequest request)
        {
            return await GetHttpRequestResultAsync(async () =>
            {
                var response = await api.UpdateGameAsync(teamId, eventId, request);
                return response?.Result;
            });
        }

        /// <summary>
        /// Same direct-call pattern as DeleteEventAsync, applied to games.
        /// </summary>
        public virtual async Task DeleteGameAsync(string teamId, string eventId)
        {
            try
            {
                await api.DeleteGameAsync(teamId, eventId);
            }
            catch
            {
                // let the caller know the game was not deleted
                throw;
            }
        }

        /// <summary>
        /// The returned task completes normally whether or not the reminder was sent, because any
        /// exception is discarded.
        /// </summary>
        public virtual async Task SendRsvpReminder(RsvpRemindBody body)
        {
            try
            {
                await api.SendRsvpReminder(body);
            }
            catch
            {
                // do nothing
            }
        }
    }
}
