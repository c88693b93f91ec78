/*
 * Checks the helpers that turn event fields into display text and server codes, and back. It
 * covers how an event's time line, type, title and RSVP order are derived, how attendee answers
 * and frequency and status codes map in both directions, and how GameDetails keeps its status code
 * and shown status in step. Each test builds plain model objects and calls the helper directly,
 * with no app host or backend.
 */
using LanvaNix.ExtensionMethods;
using LanvaNix.Features;
using LanvaNix.Resources.Strings;
using LanvaNix.Services.Models;

namespace LanvaNix.Tests;

// The schedule, event details and manage event/game jobs show and send events by these rules.
public class ScheduleRulesTests
{
	/// <summary>
	/// Builds a UTC instant that reads as the given hour and minute in the machine's local zone.
	/// The expected texts below only match if the formatter shows local time, so they hold whatever
	/// zone the tests run in.
	/// </summary>
	static DateTime LocalAsUtc(int hour, int minute)
		=> TimeZoneInfo.ConvertTimeToUtc(new DateTime(2026, 5, 1, hour, minute, 0, DateTimeKind.Unspecified), TimeZoneInfo.Local);

	[Fact]
	public void Event_time_reads_tbd_all_day_cancelled_postponed_before_the_times()
	{
		var start = LocalAsUtc(19, 0);
		var end = LocalAsUtc(20, 30);

		// Precedence runs top to bottom. TBD wins even over all-day with times set, all-day wins
		// over a cancelled status, and cancelled or postponed win over a start time. Only an event
		// with none of these gets a time range.
		Assert.Equal(AppResources.Tbd, new Event { TbdTime = true, AllDayEvent = true, StartDateTime = start, EndDateTime = end }.EventTimeFormatted());
		Assert.Equal(AppResources.AllDay, new Event { AllDayEvent = true, EventStatus = EventStatus.Cancelled }.EventTimeFormatted());
		Assert.Equal(AppResources.Cancelled, new Event { EventStatus = EventStatus.Cancelled, StartDateTime = start }.EventTimeFormatted());
		Assert.Equal(AppResources.Postponed, new Event { EventStatus = EventStatus.Postponed, StartDateTime = start }.EventTimeFormatted());
		// With both ends in the same half of the day the AM/PM suffix appears once, at the end,
		// and a whole hour drops its minutes: 19:00 to 20:30 reads "7 - 8:30 PM".
		Assert.Equal("7 - 8:30 PM", new Event { StartDateTime = start, EndDateTime = end }.EventTimeFormatted());
		Assert.Equal("9:15 - 11 AM", new Event { StartDateTime = LocalAsUtc(9, 15), EndDateTime = LocalAsUtc(11, 0) }.EventTimeFormatted());
		// Midnight shows as 12, not 0: 00:00 to 01:30 reads "12 - 1:30 AM".
		Assert.Equal("12 - 1:30 AM", new Event { StartDateTime = LocalAsUtc(0, 0), EndDateTime = LocalAsUtc(1, 30) }.EventTimeFormatted());
	}

	/// <summary>
	/// Type text is trimmed and matched without case (" Event " is Event), and any other text,
	/// including null, is Unknown.
	/// </summary>
	[Theory]
	[InlineData("game", EventType.Game)]
	[InlineData(" Event ", EventType.Event)]
	[InlineData("practice", EventType.Unknown)]
	[InlineData(null, EventType.Unknown)]
	public void Event_type_is_read_from_its_text(string type, EventType expected)
		=> Assert.Equal(expected, new Event { EventType = type }.GetEventType());

	[Fact]
	public void Game_title_names_home_games_vs_and_away_games_at()
	{
		// Only Team1 is marked IsHomeTeam, so that event reads "vs". The other has no home team,
		// so it reads "at", and its missing Team2 shows as TBD.
		var home = new Event { EventType = "game", GameDetails = new GameDetails { Team1 = new Team { Name = "Hawks", IsHomeTeam = true }, Team2 = new Team { Name = "Owls" } } };
		var away = new Event { EventType = "game", GameDetails = new GameDetails { Team1 = new Team { Name = "Hawks" } } };

		Assert.Equal("Hawks vs Owls", home.EventTitle());
		Assert.Equal("Hawks at TBD", away.EventTitle());
		// A non-game event uses its own Title.
		Assert.Equal("Practice", new Event { EventType = "event", Title = "Practice" }.EventTitle());
	}

	[Fact]
	public void Rsvp_answers_order_yes_no_maybe_then_no_response_and_my_personas_count_once()
	{
		// Order keys ignore case and surrounding spaces, and null sorts last with int.MaxValue.
		Assert.True("YES".GetEventResponseOrder() < "no".GetEventResponseOrder());
		Assert.True("no".GetEventResponseOrder() < " maybe ".GetEventResponseOrder());
		Assert.True("maybe".GetEventResponseOrder() < "no_response".GetEventResponseOrder());
		Assert.Equal(int.MaxValue, ((string)null).GetEventResponseOrder());

		// Persona 1 answers twice and collapses to one entry, "no", which is both its later answer
		// and the one that sorts first. Persona 3 is not the user's and is dropped.
		var ev = new Event
		{
			EventAttendees =
			[
				new EventAttendee { PersonaId = 1, Response = "maybe", IsMyPersona = true },
				new EventAttendee { PersonaId = 2, Response = "yes", IsMyPersona = true },
				new EventAttendee { PersonaId = 1, Response = "no", IsMyPersona = true },
				new EventAttendee { PersonaId = 3, Response = "yes", IsMyPersona = false },
			]
		};

		// The kept answers come back in RSVP order, yes before no.
		Assert.Equal(new[] { (2, "yes"), (1, "no") }, ev.GetMyEventAttendees().Select(x => (x.PersonaId, x.Response)));
	}

	/// <summary>
	/// Answers map without case; "no_response" and null both fall to Unknown.
	/// </summary>
	[Theory]
	[InlineData("Yes", EventAttendeeResponse.Yes)]
	[InlineData("MAYBE", EventAttendeeResponse.Maybe)]
	[InlineData("no", EventAttendeeResponse.No)]
	[InlineData("no_response", EventAttendeeResponse.Unknown)]
	[InlineData(null, EventAttendeeResponse.Unknown)]
	public void Attendee_answer_is_read_without_case(string response, EventAttendeeResponse expected)
		=> Assert.Equal(expected, new EventAttendee { Response = response }.GetEventAttendeeResponse());

	[Fact]
	public void Status_codes_sent_to_the_server()
	{
		// The server codes differ from the enum names: Final is sent as "completed" and Canceled
		// as "cancelled".
		Assert.Equal("completed", EventGameStatus.Final.EventGameStatusCode());
		Assert.Equal("in_progress", EventGameStatus.InProgress.EventGameStatusCode());
		Assert.Equal("cancelled", EventGameStatus.Canceled.EventGameStatusCode());
		Assert.Equal("postponed", EventStatus.Postponed.EventStatusCode());
		Assert.Equal("scheduled", EventStatus.Scheduled.EventStatusCode());
	}

	[Theory]
	[InlineData(Frequency.Repeats.Never, "never")]
	[InlineData(Frequency.Repeats.Daily, "daily")]
	[InlineData(Frequency.Repeats.Weekly, "weekly")]
	[InlineData(Frequency.Repeats.Every2Weeks, "weekly")]
	[InlineData(Frequency.Repeats.Monthly, "monthly")]
	public void Series_frequency_is_sent_as_its_code(Frequency.Repeats repeats, string code)
		=> Assert.Equal(code, ManageEventViewModel.FrequencyAsString(repeats));

	/// <summary>
	/// Codes without a mapping, blank text and null all read as Never.
	/// </summary>
	[Theory]
	[InlineData("daily", Frequency.Repeats.Daily)]
	[InlineData("weekly", Frequency.Repeats.Weekly)]
	[InlineData("monthly", Frequency.Repeats.Monthly)]
	[InlineData("yearly", Frequency.Repeats.Never)]
	[InlineData(" ", Frequency.Repeats.Never)]
	[InlineData(null, Frequency.Repeats.Never)]
	public void Series_frequency_is_read_from_its_code(string code, Frequency.Repeats repeats)
		=> Assert.Equal(repeats, ManageEventViewModel.FrequencyCode(code));

	/// <summary>
	/// A null code reads as Scheduled while an unrecognised one reads as Unknown. Setting
	/// GameStatus writes the matching code back into Status.
	/// </summary>
	[Theory]
	[InlineData("in_progress", EventGameStatus.InProgress)]
	[InlineData("completed", EventGameStatus.Final)]
	[InlineData("scheduled", EventGameStatus.Scheduled)]
	[InlineData("forfeit", EventGameStatus.Unknown)]
	[InlineData(null, EventGameStatus.Scheduled)]
	public void Game_status_shown_is_read_from_the_status_code_sent_and_written_back_as_it(string code, EventGameStatus status)
	{
		var details = new GameDetails { Status = code };
		Assert.Equal(status, details.GameStatus);
		details.GameStatus = EventGameStatus.Final;
		Assert.Equal(("completed", EventGameStatus.Final), (details.Status, details.GameStatus));
	}
}
