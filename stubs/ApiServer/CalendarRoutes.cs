/*
 * ApiServer routes for the calendar on the "api" host: team and personal event lists over a date
 * range, single events and games (create, edit, score, delete), repeating series (which expand into
 * events), RSVPs and RSVP reminders.
 */
using System.Text.Json.Nodes;

namespace LanvaNix.ApiServer;

public static class CalendarRoutes
{
	private static DateTime? Start(JsonObject e) => J.Date(J.S(e, "startDateTime"));

	/// <summary>Applies the calendar query (date_time + past, start_date/end_date, games_only) and pages the result.</summary>
	private static IResult List(Store store, IEnumerable<JsonObject> events, HttpContext c)
	{
		var from = J.Date(J.Q(c, "start_date"));
		var to = J.Date(J.Q(c, "end_date"));
		var at = J.Date(J.Q(c, "date_time"));
		var past = J.Flag(J.Q(c, "past"));
		var found = events.Where(e => (from is null || Start(e) >= from) && (to is null || Start(e) <= to)
			&& (at is null || (past ? Start(e) < at : Start(e) >= at))
			&& (!J.Flag(J.Q(c, "games_only")) || J.Eq(e, "eventType", "game")));
		return J.Paged((past ? found.OrderByDescending(Start) : found.OrderBy(Start)).Select(e => View(store, e, c)), c, 25);
	}

	/// <summary>An event as the asking user reads it: which attendees are their own personas.</summary>
	private static JsonObject View(Store store, JsonObject ev, HttpContext c)
	{
		var copy = ev.DeepClone().AsObject();
		foreach (var attendee in (copy["eventAttendees"] as JsonArray ?? []).OfType<JsonObject>())
			attendee["isMyPersona"] = J.S(store.Find("personas", J.S(attendee, "personaId")), "userId") == J.UserId(c);
		return copy;
	}

	private static JsonObject NewEvent(Store store, JsonObject team, JsonObject body)
	{
		var ev = Store.Merge(new JsonObject(), body);
		var teamId = J.S(team, "id");
		ev["teamId"] = teamId;
		ev["eventType"] = J.S(body, "eventType") ?? J.S(body, "type") ?? "event";
		// The principals a game request sends (the team's uniform, notes, arrival time) are kept; else the bare team.
		if (ev["principals"] is not JsonArray)
			ev["principals"] = new JsonArray(new JsonObject { ["type"] = "team", ["id"] = teamId, ["team"] = team.DeepClone() });
		store.Add("events", Named(store, ScoresAsText(ev)));
		// The team's roster is invited: one attendee each, no response yet.
		ev["eventAttendees"] = J.Arr(store.Where("roster_personas", "rosterId", teamId).Select(m => (JsonNode)new JsonObject
		{
			["id"] = store.Add("rsvps", new JsonObject())["id"]!.DeepClone(),
			["eventId"] = ev["id"]!.DeepClone(),
			["personaId"] = m["personaId"]?.DeepClone(),
			["principalId"] = teamId,
			["name"] = J.S(m, "name"),
			["response"] = "no_response",
		}));
		return ev;
	}

	private static JsonObject ScoresAsText(JsonObject ev) { foreach (var side in new[] { "team1", "team2" }) if (ev["gameDetails"]?[side] is JsonObject t && t["score"] is not null) t["score"] = J.Str(t["score"]); return ev; }

	/// <summary>A game's sides named as the app shows them: the team or the opponent that each side's id names.</summary>
	private static JsonObject Named(Store store, JsonObject ev)
	{
		foreach (var side in new[] { "team1", "team2" })
			if (ev["gameDetails"]?[side] is JsonObject t && (store.Find("teams", J.S(t, "id")) ?? store.Find("opponents", J.S(t, "id"))) is { } named)
				t["name"] = J.S(named, "name");
		return ev;
	}

	/// <summary>Changes an event from any of the bodies sharing the route (event, game, score: gameDetail lands in gameDetails).</summary>
	private static JsonObject Change(Store store, JsonObject ev, JsonObject body)
	{
		if (J.Get(body, "gameDetail") is JsonObject score)
		{
			var details = ev["gameDetails"] as JsonObject ?? new JsonObject();
			// A side's score lands on that side: what the score does not send (its home flag) stays.
			foreach (var side in new[] { "team1", "team2" })
				if (score[side] is JsonObject sent && details[side] is JsonObject had)
					score[side] = Store.Merge(had.DeepClone().AsObject(), sent);
			ev["gameDetails"] = Store.Merge(details, score);
			body.Remove("gameDetail");
		}
		return Named(store, ScoresAsText(Store.Merge(ev, body)));
	}

	/// <summary>The start times of a series: every interval days/weeks/months from its start up to its end (at most 500);
	/// weekly on the chosen week days (recurInfo's day), else on the start's.</summary>
	private static IEnumerable<DateTime> Occurrences(JsonObject series)
	{
		var start = J.Date(J.S(series, "startDateTime")) ?? DateTime.UtcNow;
		var seriesEnd = new[] { "seriesEndDate", "untilDate", "endDate", "repeatUntil", "endDateTime" }.Select(k => J.Date(J.S(series, k))).FirstOrDefault(d => d is not null) ?? start;
		var interval = Math.Max(1, int.TryParse(J.S(series, "interval"), out var n) ? n : 1);
		var frequency = (J.S(series, "frequency") ?? "never").ToLowerInvariant();
		var days = J.Get(series, "day") as JsonObject;
		var weekDays = Enum.GetValues<DayOfWeek>().Where(d => J.Flag(J.S(days, d.ToString()))).ToHashSet();
		if (frequency.StartsWith("week") && weekDays.Count > 0)
		{
			var weekStart = start.Date.AddDays(-(int)start.DayOfWeek);
			for (var (d, i) = (start, 0); i < 500 && d.Date <= seriesEnd.Date; d = d.AddDays(1))
				if (weekDays.Contains(d.DayOfWeek) && (d.Date - weekStart).Days / 7 % interval == 0)
				{
					i++;
					yield return d;
				}
			yield break;
		}
		Func<DateTime, DateTime> step = frequency.StartsWith("day") || frequency.StartsWith("daily") ? d => d.AddDays(interval)
			: frequency.StartsWith("week") ? d => d.AddDays(7 * interval)
			: frequency.StartsWith("month") ? d => d.AddMonths(interval)
			: frequency.StartsWith("year") ? d => d.AddYears(interval) : null;
		for (var (d, i) = (start, 0); i < 500 && (i == 0 || step is not null && d.Date <= seriesEnd.Date); d = step?.Invoke(d) ?? d, i++)
			yield return d;
	}

	/// <summary>A series as the app reads it: the request with its recurInfo (frequency, interval, day, series end) at
	/// the top and the org of the team it is made in.</summary>
	private static JsonObject Series(JsonObject team, JsonObject body)
	{
		if (J.Get(body, "recurInfo") is JsonObject recur)
		{
			body.Remove("recurInfo");
			Store.Merge(body, recur);
		}
		body["orgId"] = J.Get(J.Get(team, "orgDetails") as JsonObject, "id")?.DeepClone();
		return body;
	}

	private static JsonObject SeriesView(Store store, JsonObject series, bool withEvents)
	{
		var copy = series.DeepClone().AsObject();
		if (withEvents)
			copy["events"] = J.Arr(store.Where("events", "eventSeriesId", J.S(series, "id")).OrderBy(Start));
		return copy;
	}

	private static void Expand(Store store, JsonObject team, JsonObject series)
	{
		var first = J.Date(J.S(series, "startDateTime")) ?? DateTime.UtcNow;
		var length = int.TryParse(J.S(series, "durationMin"), out var minutes) ? TimeSpan.FromMinutes(minutes) : (J.Date(J.S(series, "endDateTime")) ?? first) - first;
		if (length < TimeSpan.Zero || length > TimeSpan.FromDays(1)) length = TimeSpan.FromHours(1);
		foreach (var start in Occurrences(series))
		{
			var body = series.DeepClone().AsObject();
			foreach (var key in new[] { "id", "frequency", "interval", "day", "monthDay", "dayStep", "durationMin", "createdAt" }) body.Remove(key);
			body["startDateTime"] = start;
			body["endDateTime"] = start + length;
			body["eventSeriesId"] = J.S(series, "id");
			NewEvent(store, team, body);
		}
	}

	private static IResult OnTeam(Store store, string teamId, HttpContext c, Func<JsonObject, IResult> act) =>
		J.OrNotFound(store.Find("teams", teamId), act);

	private static IResult OnEvent(Store store, string teamId, string eventId, Func<JsonObject, IResult> act) =>
		J.OrNotFound(store.Find("events", eventId) is { } ev && J.S(ev, "teamId") == teamId ? ev : null, act);

	private static readonly Lazy<List<JsonObject>> deviceZones = new(() =>
	{
		// The zones a device can be in: the machine's time-zone database (its own zone too), with zone.tab's country codes.
		var countries = File.Exists("/usr/share/zoneinfo/zone.tab")
			? File.ReadLines("/usr/share/zoneinfo/zone.tab").Where(l => !l.StartsWith('#')).Select(l => l.Split('\t')).Where(f => f.Length > 2)
				.GroupBy(f => f[2]).ToDictionary(g => g.Key, g => g.First()[0]) : new Dictionary<string, string>();
		return TimeZoneInfo.GetSystemTimeZones().Append(TimeZoneInfo.Local).Append(TimeZoneInfo.Utc).DistinctBy(z => z.Id).Select(z => new JsonObject
		{
			["identifier"] = z.Id,
			["name"] = z.StandardName,
			["displayName"] = z.DisplayName,
			["countryCode"] = countries.GetValueOrDefault(z.Id),
			["offset"] = (z.BaseUtcOffset < TimeSpan.Zero ? "-" : "+") + z.BaseUtcOffset.ToString(@"hh\:mm"),
		}).ToList();
	});

	/// <summary>The time zones the app offers: those the backend holds, then every zone a device can be in.</summary>
	public static IEnumerable<JsonObject> TimeZones(Store store) =>
		store.All("time_zones").Concat(deviceZones.Value.Where(z => !store.All("time_zones").Any(t => J.S(t, "identifier") == J.S(z, "identifier"))));

	public static void Map(RouteGroupBuilder g, Store store)
	{
		g.MapGet("/v3/calendar/mine", (HttpContext c) =>
		{
			var teams = TeamRoutes.TeamIdsOf(store, J.UserId(c));
			return List(store, store.All("events").Where(e => teams.Contains(J.S(e, "teamId"))), c);
		});
		g.MapGet("/v3/calendar/team/{id}", (string id, HttpContext c) => OnTeam(store, id, c, _ => List(store, store.Where("events", "teamId", id), c)));
		g.MapGet("/v3/calendar/team/{id}/event/{eventId}", (string id, string eventId, HttpContext c) => OnEvent(store, id, eventId, ev => J.Wrap(View(store, ev, c))));

		g.MapPost("/v3/calendar/team/{id}/event", async (string id, HttpContext c) =>
		{
			var body = await J.Body(c);
			return OnTeam(store, id, c, team => J.Wrap(NewEvent(store, team, body)));
		});
		g.MapPut("/v3/calendar/team/{id}/event/{eventId}", async (string id, string eventId, HttpContext c) =>
		{
			var body = await J.Body(c);
			return OnEvent(store, id, eventId, ev => J.Wrap(Change(store, ev, body)));
		});
		g.MapDelete("/v3/calendar/team/{id}/event/{eventId}", (string id, string eventId) =>
			OnEvent(store, id, eventId, ev => store.Remove("events", ev) ? Results.NoContent() : Results.NotFound()));

		g.MapPost("/v3/calendar/team/{id}/event_series", async (string id, HttpContext c) =>
		{
			var body = await J.Body(c);
			return OnTeam(store, id, c, team =>
			{
				var series = store.Add("event_series", Store.Merge(new JsonObject { ["teamId"] = id }, Series(team, body)));
				Expand(store, team, series);
				return J.Wrap(SeriesView(store, series, true));
			});
		});

		g.MapGet("/v3/calendar/team/{teamId}/event_series/{seriesId}", (string teamId, string seriesId, HttpContext c) =>
			J.OrNotFound(store.Find("event_series", seriesId), s => J.Wrap(SeriesView(store, s, J.Flag(J.Q(c, "show_events"))))));

		g.MapPut("/v3/calendar/team/{id}/event_series/{seriesId}", async (string id, string seriesId, HttpContext c) =>
		{
			var body = await J.Body(c);
			return OnTeam(store, id, c, team => J.OrNotFound(store.Find("event_series", seriesId), series =>
			{
				RemoveSeriesEvents(store, seriesId, J.Q(c, "event_id"));
				Store.Merge(series, Series(team, body));
				Expand(store, team, series);
				return J.Wrap(SeriesView(store, series, J.Flag(J.Q(c, "show_events"))));
			}));
		});

		g.MapDelete("/v3/calendar/team/{id}/event_series/{seriesId}", (string id, string seriesId, HttpContext c) =>
			J.OrNotFound(store.Find("event_series", seriesId), series =>
			{
				RemoveSeriesEvents(store, seriesId, J.Q(c, "event_id"));
				if (!store.Where("events", "eventSeriesId", seriesId).Any())
					store.Remove("event_series", series);
				return J.Wrap(new JsonObject());
			}));

		g.MapPost("/v3/rsvp", async (HttpContext c) =>
		{
			var body = await J.Body(c);
			return J.OrNotFound(store.Find("events", J.S(body, "eventId")), ev =>
			{
				var attendees = ev["eventAttendees"] as JsonArray ?? [];
				ev["eventAttendees"] = attendees;
				var persona = store.Find("personas", J.S(body, "personaId"));
				var attendee = attendees.OfType<JsonObject>().FirstOrDefault(a => J.S(a, "personaId") == J.S(body, "personaId"));
				if (attendee is null)
					attendees.Add(attendee = new JsonObject { ["id"] = store.Add("rsvps", new JsonObject())["id"]!.DeepClone() });
				Store.Merge(attendee, body);
				attendee["eventId"] = ev["id"]!.DeepClone();
				attendee["personaId"] = J.Num(J.S(body, "personaId"));
				attendee["principalId"] = J.S(ev, "teamId");
				attendee["name"] = persona is null ? null : $"{J.S(persona, "firstName")} {J.S(persona, "lastName")}".Trim();
				attendee["isMyPersona"] = persona is not null && J.S(persona, "userId") == J.UserId(c);
				return J.Send(attendee);
			});
		});

		g.MapPost("/v3/rsvp/remind", async (HttpContext c) =>
		{
			var body = await J.Body(c);
			return J.OrNotFound(store.Find("events", J.S(body, "eventId")), _ =>
			{
				store.Add("rsvp_reminders", Store.Merge(new JsonObject { ["sentBy"] = J.Num(J.UserId(c)) }, body));
				return Results.NoContent();
			});
		});
	}

	/// <summary>The calendar subscription feed (/ical/v3/calendar/ical?team_ids=... or ?uuid=...): the events as iCalendar text.</summary>
	public static void MapFeed(IEndpointRouteBuilder app, Store store)
	{
		app.MapGet("/ical/v3/calendar/ical", (HttpContext c) =>
		{
			var user = store.Where("users", "uuid", J.Q(c, "uuid")).FirstOrDefault();
			var teams = user is null ? J.QList(c, "team_ids").ToHashSet() : TeamRoutes.TeamIdsOf(store, J.S(user, "id"));
			static string Stamp(DateTime? d) => (d ?? DateTime.UtcNow).ToUniversalTime().ToString("yyyyMMdd'T'HHmmss'Z'");
			var lines = new List<string> { "BEGIN:VCALENDAR", "VERSION:2.0", "PRODID:-//LanvaNix ApiServer//EN" };
			foreach (var e in store.All("events").Where(e => teams.Contains(J.S(e, "teamId"))).OrderBy(Start))
				lines.AddRange(["BEGIN:VEVENT", $"UID:{J.S(e, "id")}@lanvanix", $"DTSTAMP:{Stamp(null)}", $"DTSTART:{Stamp(Start(e))}",
					$"DTEND:{Stamp(J.Date(J.S(e, "endDateTime")) ?? Start(e))}", $"SUMMARY:{J.S(e, "title")}", $"LOCATION:{J.S(e, "locationName")}", "END:VEVENT"]);
			lines.Add("END:VCALENDAR");
			return Results.Text(string.Join("\r\n", lines) + "\r\n", "text/calendar");
		});
	}

	/// <summary>Removes a series' events, all of them or those from the given event on.</summary>
	private static void RemoveSeriesEvents(Store store, string seriesId, string fromEventId)
	{
		var from = Start(store.Find("events", fromEventId) ?? new JsonObject());
		store.RemoveAll("events", e => J.S(e, "eventSeriesId") == seriesId && (from is null || Start(e) >= from));
	}
}
