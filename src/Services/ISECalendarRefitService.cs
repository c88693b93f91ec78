/*
 * Refit contract for the calendar service. It covers reading the user's and a team's events,
 * reading one event or series, creating, changing and deleting events, games and series, recording
 * scores, answering RSVPs, sending reminders and listing time zones. AliasAs names that appear in
 * a route template fill the path; the rest go to the query string. Event, game and score changes
 * share routes and differ only by body type.
 */
using Refit;
using LanvaNix.Services.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LanvaNix.Services;

public interface ISECalendarRefitService
{
    /// <summary>
    /// Marked obsolete, so callers get a compiler warning. Here dateTime has no default, so a call
    /// with no arguments binds only to the overload below. This overload sends the attendee and
    /// roster-detail flags as bools.
    /// </summary>
    [Get("/v3/calendar/mine")]
    [Obsolete]
    Task<BaseResponse<List<Event>>> GetCalendarEventsAsync(
        [AliasAs("date_time")] DateTime? dateTime,
        [AliasAs("past")] bool past = false,
        [AliasAs("games_only")] bool gamesOnly = false,
        [AliasAs("include_favorites")] bool includeFavorites = true,
        [AliasAs("show_event_attendees")] bool showEventAttendees = true,
        [AliasAs("include_triggered_roster_details")] bool includeTriggeredRosterDetails = true,
        [AliasAs("page")] int page = 1,
        [AliasAs("per_page")] int perPage = 25);

    /// <summary>
    /// The current overload. Every argument is optional, and start_date and end_date can bound a
    /// range, which Refit leaves out of the query when null. The attendee and roster-detail flags
    /// go as ints, 1 or 0. Paging starts at page 1, so page=3 with per_page=25 asks for the third
    /// block of 25.
    /// </summary>
    [Get("/v3/calendar/mine")]
    Task<BaseResponse<List<Event>>> GetCalendarEventsAsync(
        [AliasAs("date_time")] DateTime? dateTime = null,
        [AliasAs("past")] bool past = false,
        [AliasAs("games_only")] bool gamesOnly = false,
        [AliasAs("include_favorites")] bool includeFavorites = true,
        [AliasAs("page")] int page = 1,
        [AliasAs("per_page")] int perPage = 25,
        [AliasAs("start_date")] DateTime? startDate = null,
        [AliasAs("end_date")] DateTime? endDate = null,
        [AliasAs("include_triggered_roster_details")] int includeTriggeredRosterDetails = 1,
        [AliasAs("show_event_attendees")] int showEventAttendees = 1);

    /// <summary>
    /// teamId fills {id} in the path. The three dates are required positionally but may be null,
    /// and the paging defaults match the personal calendar call.
    /// </summary>
    [Get("/v3/calendar/team/{id}")]
    Task<BaseResponse<List<Event>>> GetTeamCalendarEventsAsync(
        [AliasAs("id")] string teamId,
        [AliasAs("date_time")] DateTime? dateTime,
        [AliasAs("start_date")] DateTime? startDate,
        [AliasAs("end_date")] DateTime? endDate,
        [AliasAs("past")] bool past = false,
        [AliasAs("games_only")] bool gamesOnly = false,
        [AliasAs("include_favorites")] bool includeFavorites = true,
        [AliasAs("show_event_attendees")] int showEventAttendees = 1,
        [AliasAs("include_triggered_roster_details")] int includeTriggeredRosterDetails = 1,
        [AliasAs("page")] int page = 1,
        [AliasAs("per_page")] int perPage = 25);

    /// <summary>
    /// Reads one event by team and event id. Both flags are required, with no defaults.
    /// </summary>
    [Get("/v3/calendar/team/{id}/event/{event_id}")]
    Task<BaseResponse<Event>> GetCalendarEventAsync(
        [AliasAs("id")] string teamId,
        [AliasAs("event_id")] string eventId,
        [AliasAs("show_event_attendees")] bool showEventAttendees,
        [AliasAs("include_triggered_roster_details")] bool includeTriggeredRosterDetails);

    /// <summary>
    /// Posts an RSVP answer and gets back the attendee record itself, not wrapped in BaseResponse.
    /// </summary>
    [Post("/v3/rsvp")]
    Task<EventAttendee> UpdateRSVPAsync([Body] RsvpRequest request);

    /// <summary>
    /// Lists the time zones offered when creating or editing events.
    /// </summary>
    [Get("/time_zones")]
    Task<BaseResponse<List<SETimeZone>>> GetTimeZonesAsync();

    /// <summary>
    /// Shares its route with CreateGameAsync; only the SingleEventRequest body sets what is
    /// created.
    /// </summary>
    [Post("/v3/calendar/team/{id}/event")]
    Task<BaseResponse<Event>> CreateSingleEventAsync(
        [AliasAs("id")] string teamId,
        [Body] SingleEventRequest request);

    /// <summary>
    /// This route is shared with AddGameScoreAsync and UpdateGameAsync; the body type alone decides
    /// whether event details, a score or a game change is sent.
    /// </summary>
    [Put("/v3/calendar/team/{id}/event/{event_id}")]
    Task<BaseResponse<Event>> ModifySingleEventAsync(
        [AliasAs("id")] string teamId,
        [AliasAs("event_id")] string event_id,
        [Body] SingleEventRequest request);

    [Put("/v3/calendar/team/{id}/event/{event_id}")]
    Task<BaseResponse<Event>> AddGameScoreAsync(
        [AliasAs("id")] string teamId,
        [AliasAs("event_id")] string event_id,
        [Body] ScoreGameRequest request);

    /// <summary>
    /// Creates a repeating series for the team from one SerieEventRequest.
    /// </summary>
    [Post("/v3/calendar/team/{id}/event_series")]
    Task<BaseResponse<SerieEvent>> CreateSeriesEventAsync(
        [AliasAs("id")] string teamId,
        [Body] SerieEventRequest request);

    /// <summary>
    /// show_events is not in the template, so it travels in the query string.
    /// </summary>
    [Get("/v3/calendar/team/{team_id}/event_series/{event_serie_id}")]
    Task<BaseResponse<SerieEvent>> GetEventSerieAsync(
        [AliasAs("team_id")] string teamId,
        [AliasAs("event_serie_id")] string evemt_serie_id,
        [AliasAs("show_events")] bool showEvents);

    /// <summary>
    /// The series id is in the path, while event_id and show_events go in the query beside the
    /// body.
    /// </summary>
    [Put("/v3/calendar/team/{id}/event_series/{event_serie_id}")]
    Task<BaseResponse<SerieEvent>> ModifySeriesEventAsync(
        [AliasAs("id")] string teamId,
        [AliasAs("event_serie_id")] string evemt_serie_id,
        [Body] SerieEventRequest request,
        [AliasAs("event_id")] string event_id,
        [AliasAs("show_events")] bool showEvents);

    /// <summary>
    /// event_id goes in the query, and the result is an untyped BaseResponse.
    /// </summary>
    [Delete("/v3/calendar/team/{id}/event_series/{event_serie_id}")]
    Task<BaseResponse> DeleteSeriesEventAsync(
        [AliasAs("id")] string teamId,
        [AliasAs("event_serie_id")] string eventSerieId,
        [AliasAs("event_id")] string eventId);

    /// <summary>
    /// Returns a plain Task, so a non-success status surfaces only as Refit's ApiException.
    /// DeleteGameAsync uses the same route.
    /// </summary>
    [Delete("/v3/calendar/team/{id}/event/{event_id}")]
    Task DeleteEventAsync(
        [AliasAs("id")] string teamId,
        [AliasAs("event_id")] string event_id);

    /// <summary>
    /// Same route as CreateSingleEventAsync, sent with a GameRequest body instead.
    /// </summary>
    [Post("/v3/calendar/team/{id}/event")]
    Task<BaseResponse<Event>> CreateGameAsync(
        [AliasAs("id")] string teamId,
        [Body] GameRequest request);

    /// <summary>
    /// Same route as ModifySingleEventAsync, sent with a GameRequest body.
    /// </summary>
    [Put("/v3/calendar/team/{id}/event/{event_id}")]
    Task<BaseResponse<Event>> UpdateGameAsync(
        [AliasAs("id")] string teamId,
        [AliasAs("event_id")] string eventId,
        [Body] GameRequest request);

    /// <summary>
    /// Same request as DeleteEventAsync, under a game-specific name.
    /// </summary>
    [Delete("/v3/calendar/team/{id}/event/{event_id}")]
    Task DeleteGameAsync(
        [AliasAs("id")] string teamId,
        [AliasAs("event_id")] string eventId);

    /// <summary>
    /// Sends an RSVP reminder; no response content is read.
    /// </summary>
    [Post("/v3/rsvp/remind")]
    Task SendRsvpReminder([Body] RsvpRemindBody body);
}
