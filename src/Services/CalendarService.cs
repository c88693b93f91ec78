/*
 * Wraps the calendar, persona and team providers to read events, event series and time zones, to
 * send attendee responses and to add game scores. Events returned in lists or as the next upcoming
 * event get their first principal of type "team" filled with a team object. Teams come from the
 * in-memory Teams dictionary before TeamService is called, and personas from Attendees before the
 * persona provider is called. Time zone lists pass through an IBlobCache under one key, and each
 * zone's DisplayName is rebuilt from the system time zone data. The list, RSVP, upcoming-event and
 * score methods report exceptions as non-fatal and return an empty list or null instead of
 * throwing.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;
using LanvaNix._Common.Utils;
using LanvaNix.ExtensionMethods;
using LanvaNix.Features;
using LanvaNix.Services.Model;
using LanvaNix.Services.Models;

namespace LanvaNix.Services
{
    public class CalendarService
    {
        /// <summary>
        /// The whole time zone list is stored as one object under this single cache key.
        /// </summary>
        private const string TimeZonesKey = "TimeZonesKey";

        protected IBlobCache MemoryCache { get; }

        protected SECalendarRefitProviderServices CalendarProviderServices { get; }

        protected SEUserPersonaRefitProviderService PersonasProviderServices { get; }

        protected TeamService TeamService { get; }

        /// <summary>
        /// Personas keyed by persona id. Only TryToFetchPersonaAsync adds entries, and nothing in
        /// this class removes them.
        /// </summary>
        protected ConcurrentDictionary<long, Persona> Attendees { get; set; }

        /// <summary>
        /// Teams keyed by team id. Only non-null lookups are stored, so a team that was not found
        /// is requested again on the next call.
        /// </summary>
        protected ConcurrentDictionary<string, TSTeam> Teams { get; set; }

        public CalendarService(
            SECalendarRefitProviderServices calendarProviderServices,
            SEUserPersonaRefitProviderService personasProviderServices,
            TeamService teamService,
            IBlobCache memoryCache)
        {
            CalendarProviderServices = calendarProviderServices;
            PersonasProviderServices = personasProviderServices;
            TeamService = teamService;
            MemoryCache = memoryCache;
            Attendees = new ConcurrentDictionary<long, Persona>();
            Teams = new ConcurrentDictionary<string, TSTeam>();
        }

        /// <summary>
        /// The null and boolean arguments are passed positionally as they stand. The result is an
        /// empty list when the response or its result is null or empty, or when the fetch or the
        /// team enrichment throws.
        /// </summary>
        public virtual async Task<List<Event>> GetListOfEvents(DateTime startDate, DateTime endDate)
        {
            try
            {
                var eventsResponse = await CalendarProviderServices
                     .GetCalendarEventsAsync(null, false, false, true, startDate, endDate);
                // A lifted comparison with a null count is false, so a null response or result
                // falls through to the empty list.
                if (eventsResponse?.Result?.Count > 0)
                {
                    List<Event> events = await this.FetchEventTeamDataAsync(eventsResponse.Result);
                    return events;
                }
            }
            catch (Exception e)
            {
                e.ReportNonFatalException();
            }

            return new List<Event>();
        }

        public virtual async Task<List<Event>> GetListOfEventByTeam(string teamId, DateTime startDate, DateTime endDate)
        {
            try
            {
                var eventsResponse = await CalendarProviderServices
                     .GetTeamCalendarEventsAsync(teamId: teamId, dateTime: null, startDate: startDate, endDate: endDate);
                if (eventsResponse?.Result?.Count > 0)
                {
                    List<Event> events = await this.FetchEventTeamDataAsync(eventsResponse.Result);
                    return events;
                }
            }
            catch (Exception e)
            {
                e.ReportNonFatalException();
            }

            return new List<Event>();
        }

        /// <summary>
        /// Fills team principals in place and returns the same list instance, or null when given
        /// null. The first pass fetches concurrently and runs only on the events that
        /// EventTeamComparer keeps as distinct, which caches each fetched team. The second pass
        /// copies cached teams onto the events that Distinct dropped. Both Select calls are used
        /// only for their side effects, and their results are discarded.
        /// </summary>
        protected virtual async Task<List<Event>> FetchEventTeamDataAsync(List<Event> events)
        {
            if (events?.Count > 0)
            {
                var tasks = events.Distinct(new EventTeamComparer())
                    .Where(item => item.Principals?.FirstOrDefault(x => x.Type.Equals("team", StringComparison.CurrentCultureIgnoreCase)) != null)
                    .Select(async item =>
                    {
                        // This uses the same "team" match as the filter above, so First always
                        // finds the principal the filter saw.
                        var principal = item.Principals.First(x => x.Type.Equals("team", StringComparison.CurrentCultureIgnoreCase));
                        if (principal.id != null)
                            principal.Team = await this.TryToFetchTeamAsync(principal.id);

                        return item;
                    }).ToList();

                await Task.WhenAll(tasks);
                // The second pass must run after WhenAll so that Teams already holds the teams
                // fetched in the first pass. A principal is filled only if its Team is still null
                // and its id is cached. A team whose fetch returned null was never cached, so it
                // stays null here.
                events.Where(item => item.Principals?.FirstOrDefault(x => x.Type.Equals("team", StringComparison.CurrentCultureIgnoreCase)) != null).Select(item =>
                {
                    var principal = item.Principals.First(x => x.Type.Equals("team", StringComparison.CurrentCultureIgnoreCase));
                    if (principal.id != null && principal.Team == null && this.Teams.TryGetValue(principal.id, out var cachedTeam))
                    {
                        principal.Team = cachedTeam;
                    }

                    return item;
                })
                .ToList();
            }

            return events;
        }

        /// <summary>
        /// A response of Unknown and a null note both mean the attendee's current value is kept.
        /// For example, response Unknown with note "late" sends attendee.Response and "late". An
        /// empty-string note is not null, so it replaces the existing note. The method returns null
        /// if building or sending the request throws.
        /// </summary>
        public virtual async Task<EventAttendee> UpdateEventAttendeeAsync(EventAttendee attendee, EventAttendeeResponse response = EventAttendeeResponse.Unknown, string note = null)
        {
            try
            {
                var eventAttendeeRequest = new RsvpRequest
                {
                    EventId = attendee.EventId,
                    PersonaId = attendee.PersonaId.ToString(),
                    TeamId = attendee.PrincipalId,
                    Note = note == null ? attendee.Note : note,
                    Response = response == EventAttendeeResponse.Unknown ? attendee.Response : response.EventAttendeeResponseToStringCode()
                };

                var result = await this.CalendarProviderServices.UpadteEventAttendeeAsync(eventAttendeeRequest);
                return result;
            }
            catch (Exception e)
            {
                e.ReportNonFatalException();
            }

            return null;
        }

        /// <summary>
        /// Awaits each event in turn, unlike the concurrent first pass in FetchEventTeamDataAsync.
        /// A null list throws here.
        /// </summary>
        protected virtual async Task FetchEventExtraData(List<Event> events)
        {
            foreach (var item in events)
            {
                await FetchEventExtraDataAsync(item);
            }
        }

        /// <summary>
        /// No exception handling here, so a TeamService failure reaches the caller.
        /// </summary>
        protected virtual async Task FetchEventExtraDataAsync(Event item)
        {
            var teamPrincipal = item.Principals?.FirstOrDefault(x => x.Type.Equals("team", StringComparison.CurrentCultureIgnoreCase));
            if (teamPrincipal?.id != null)
                teamPrincipal.Team = await this.TryToFetchTeamAsync(teamPrincipal.id);
        }

        /// <summary>
        /// Returns the cached team, or asks TeamService, passing false as given. Only a non-null
        /// result is stored.
        /// </summary>
        protected virtual async Task<TSTeam> TryToFetchTeamAsync(string teamId)
        {
            TSTeam item;
            if (Teams.TryGetValue(teamId, out item))
            {
                return item;
            }

            TSTeam team = await TeamService.GetTeamByIdAsync(teamId, false);
            if (team != null)
            {
                Teams[teamId] = team;
            }

            return team;
        }

        /// <summary>
        /// Reads the cache only and never calls the provider. Returns null when the id has not been
        /// fetched before.
        /// </summary>
        public Persona TryToFetchPersonaFromCached(long personaId)
        {
            Persona item;
            if (Attendees.TryGetValue(personaId, out item))
            {
                return item;
            }

            return null;
        }

        /// <summary>
        /// The long id is converted to a string for the provider. A null persona is returned but
        /// not cached.
        /// </summary>
        public virtual async Task<Persona> TryToFetchPersonaAsync(long personaId)
        {
            Persona item;
            if (Attendees.TryGetValue(personaId, out item))
            {
                return item;
            }

            Persona persona = await this.PersonasProviderServices.GetPersonaByIdAsync(personaId.ToString());
            if (persona != null)
            {
                Attendees[personaId] = persona;
            }

            return persona;
        }

        /// <summary>
        /// Unlike the list methods, this has no try/catch, so provider exceptions propagate.
        /// </summary>
        public virtual async Task<Event> GetCalendarEventByIdAsync(string teamId, string eventId)
        {
            var item = await CalendarProviderServices
                .GetCalendarEventAsync(teamId, eventId);

            return item;
        }

        public virtual async Task<SerieEvent> GetCalendarSerieEventByIdAsync(string teamId, string serieEventId, bool addEvents)
        {
            var item = await CalendarProviderServices
                .GetSerieEventAsync(teamId, serieEventId, addEvents);

            return item;
        }

        /// <summary>
        /// Picks DaylightName if daylight saving is in effect on the local DateTime.Today,
        /// otherwise StandardName. A name that starts with a sign is rewritten as GMT with an
        /// hours:minutes offset. For example, "+0900" becomes "900", then "9:00", then "GMT+9:00".
        /// "-0530" becomes "GMT-5:30". "+1000" becomes "GMT+10:00", because only leading zeros are
        /// trimmed. Names without a sign are returned unchanged. An unknown or null identifier
        /// throws, is reported, and gives an empty string.
        /// </summary>
        public string GetTimeZoneCode(string identifier)
        {
            try
            {
                string timezoneCode = null;

                TimeZoneInfo current = TimeZoneInfo.FindSystemTimeZoneById(identifier);
                if (current.IsDaylightSavingTime(DateTime.Today))
                {
                    timezoneCode = current.DaylightName;
                }
                else
                {
                    timezoneCode = current.StandardName;
                }

                if (timezoneCode.StartsWith('+') || timezoneCode.StartsWith('-'))
                {
                    // Example: +0900 or -0500
                    string signSeparator = timezoneCode[0].ToString();

                    // Only one sign can be present, so trimming both signs leaves just the digits.
                    // TrimStart then removes every leading zero, not just one.
                    timezoneCode = timezoneCode.TrimStart('-');
                    timezoneCode = timezoneCode.TrimStart('+');
                    timezoneCode = timezoneCode.TrimStart('0');

                    // The last two digits are minutes. A short value like "3" (from "+03") gets no
                    // colon and becomes "GMT+3".
                    if (timezoneCode.Length > 2)
                    {
                        timezoneCode = timezoneCode.Insert(timezoneCode.Length - 2, ":");
                    }

                    // An empty value here means an all-zero offset such as "+0000". No sign is
                    // added, so the result is just "GMT".
                    if (!string.IsNullOrEmpty(timezoneCode))
                    {
                        timezoneCode = signSeparator + timezoneCode;
                    }

                    timezoneCode = "GMT" + timezoneCode;
                }

                return timezoneCode;
            }
            catch (Exception e)
            {
                e.ReportNonFatalException();
            }

            return string.Empty;
        }

        /// <summary>
        /// Provider exceptions propagate to the caller. Null entries are dropped, and a null
        /// response becomes an empty list that is reported with initial_count 0. Each DisplayName
        /// is overwritten and can be an empty string when GetTimeZoneCode fails.
        /// </summary>
        public virtual async Task<List<SETimeZone>> FetchTimeZonesFromServiceAsync()
        {
            var timeZones = await this.CalendarProviderServices
                .GetTimeZonesAsync();

            var validTimeZones = timeZones?.Where(x => x != null)?.ToList() ?? new List<SETimeZone>();
            if (validTimeZones.Count == 0)
            {
                $"Invalid: validTimeZones (count: 0, initial_count: {timeZones?.Count ?? 0})".ReportNonFatalException();
            }

            foreach (var item in validTimeZones)
            {
                item.DisplayName = GetTimeZoneCode(item.Identifier);
            }

            return validTimeZones;
        }

        /// <summary>
        /// With forceUpdate, the cached entry is invalidated first, so GetOrFetchObject has to call
        /// FetchTimeZonesFromServiceAsync.
        /// </summary>
        public virtual async Task<List<SETimeZone>> GetTimeZonesAsync(bool forceUpdate = false)
        {
            if (forceUpdate)
            {
                try
                {
                    await MemoryCache.Invalidate(TimeZonesKey);
                }
                catch (Exception e)
                {
                    e.ReportNonFatalException();
                }
            }

            List<SETimeZone> savedTimeZones = null;
            try
            {
                savedTimeZones = await MemoryCache.GetOrFetchObject(TimeZonesKey, this.FetchTimeZonesFromServiceAsync);
            }
            catch (Exception e)
            {
                e.ReportNonFatalException();
            }

            // This runs when the cache read threw or produced a null or empty list, including an
            // empty list that was cached earlier. It fetches directly and overwrites the cache
            // entry.
            if ((savedTimeZones?.Count ?? 0) == 0)
            {
                try
                {
                    savedTimeZones = await this.FetchTimeZonesFromServiceAsync();
                    await MemoryCache.InsertObject(TimeZonesKey, savedTimeZones);
                }
                catch (Exception e)
                {
                    e.ReportNonFatalException();
                }

                // If the direct fetch also fails, the caller gets an empty list rather than null.
                return savedTimeZones ?? new List<SETimeZone>();
            }

            return savedTimeZones;
        }

        /// <summary>
        /// The start is today's local midnight converted to UTC. The end is the local date seven
        /// days ahead, with no conversion. The first event in the provider's order is taken and is
        /// the only one enriched with its team.
        /// </summary>
        public virtual async Task<Event> GetNextUpcomingEventAsync(string teamId)
        {
            try
            {
                var eventsResponse = await CalendarProviderServices
                     .GetTeamCalendarEventsAsync(
                        teamId: teamId,
                        dateTime: null,
                        startDate: DateTime.Now.Date.ToUniversalTime(),
                        endDate: DateTime.Now.AddDays(7).Date);

                var item = eventsResponse?.Result?.FirstOrDefault();
                if (item != null)
                {
                    await FetchEventExtraDataAsync(item);
                    return item;
                }
            }
            catch (Exception e)
            {
                e.ReportNonFatalException();
            }

            return null;
        }

        /// <summary>
        /// Returns the provider's event after the score is added, or null if the call throws.
        /// </summary>
        public virtual async Task<Event> AddGameScoreAsync(string teamId, string eventId, ScoreGameRequest request)
        {
            try
            {
                var item = await CalendarProviderServices
                    .AddGameScoreAsync(teamId, eventId, request);

                return item;
            }
            catch (Exception e)
            {
                e.ReportNonFatalException();
            }

            return null;
        }
    }
}
