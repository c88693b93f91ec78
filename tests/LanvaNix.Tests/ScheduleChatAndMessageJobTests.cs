/*
 * Schedule (E6, E1, E3) and games (F1, F3), with the app started as Program.Main starts it against the in-process
 * backend and a signed-in coach of a new team, through the services the view models call.
 */
using LanvaNix.Features;
using LanvaNix.Features.Chat;
using LanvaNix.Services.Chat;
using LanvaNix.Services;
using LanvaNix.Services.Authentication;
using LanvaNix.Services.Models;
using LanvaNix.Tests.Support;
using ServerJson = LanvaNix.ApiServer.J;

namespace LanvaNix.Tests;

public class ScheduleChatAndMessageJobTests : IClassFixture<ServerFixture>
{
	readonly ServerFixture server;

	public ScheduleChatAndMessageJobTests(ServerFixture server) => this.server = server;

	static SingleEventRequest Practice(DateTime start) => new()
	{
		Title = "Practice", Type = "event", Status = "scheduled", StartDateTime = start, EndDateTime = start.AddHours(1),
		InitialStartDateTime = start, LocalTimezone = "UTC"
	};

	[Fact]
	public async Task A_coach_creates_an_event_and_sees_it_in_the_team_schedule()
	{
		using var session = await Session.CoachAsync(server);
		var (app, teamId) = (session.App, session.TeamId);
		var start = DateTime.UtcNow.Date.AddDays(2).AddHours(18);

		var created = await app.Get<SECalendarRefitProviderServices>().CreateSingleEventAsync(teamId, Practice(start));
		var schedule = await app.Get<CalendarService>().GetListOfEventByTeam(teamId, start.AddDays(-1), start.AddDays(1));

		Assert.Equal("Practice", ServerJson.S(server.Store.Find("events", created.Id), "title"));
		Assert.Equal(created.Id, Assert.Single(schedule).Id);
		Assert.Equal("Practice", schedule[0].Title);
	}

	[Fact]
	public async Task A_member_answers_yes_to_an_event()
	{
		using var session = await Session.CoachAsync(server);
		var (app, teamId, personaId) = (session.App, session.TeamId, session.PersonaId);
		var created = await app.Get<SECalendarRefitProviderServices>().CreateSingleEventAsync(teamId, Practice(DateTime.UtcNow.Date.AddDays(3)));

		var attendee = await app.Get<CalendarService>().UpdateEventAttendeeAsync(
			new EventAttendee { EventId = created.Id, PersonaId = int.Parse(personaId), PrincipalId = teamId }, EventAttendeeResponse.Yes);

		Assert.Equal("yes", attendee.Response);
		var stored = (await app.Get<CalendarService>().GetCalendarEventByIdAsync(teamId, created.Id)).EventAttendees;
		Assert.Equal("yes", Assert.Single(stored).Response);
	}

	[Fact]
	public async Task A_coach_creates_a_game_and_enters_its_final_score()
	{
		using var session = await Session.CoachAsync(server);
		var (app, teamId) = (session.App, session.TeamId);
		var start = DateTime.UtcNow.Date.AddDays(4).AddHours(10);
		var calendar = app.Get<CalendarService>();

		var game = await app.Get<SECalendarRefitProviderServices>().CreateGameAsync(teamId, new GameRequest
		{
			Type = "game", Status = "scheduled", StartDateTime = start, EndDateTime = start.AddHours(2), InitialStartDateTime = start, LocalTimezone = "UTC",
			GameDetails = new GameDetailRequest { Team1 = new TeamScoreRequest { Id = teamId, IsHomeTeam = true }, Team2 = new TeamScoreRequest { Id = "", IsHomeTeam = false }, Status = "scheduled" },
			Principals = [new Principal { id = teamId, Type = "team" }]
		});
		await calendar.AddGameScoreAsync(teamId, game.Id, new ScoreGameRequest
		{
			GameDetail = new GameDetailRequest { Team1 = new TeamScoreRequest { Id = teamId, Score = 3 }, Team2 = new TeamScoreRequest { Score = 1 }, Status = "final" }
		});

		var scored = await calendar.GetCalendarEventByIdAsync(teamId, game.Id);
		Assert.Equal("game", scored.EventType);
		Assert.Equal(("3", "1"), (scored.GameDetails.Team1.Score, scored.GameDetails.Team2.Score));
		Assert.Equal(game.Id, Assert.Single(server.Store.Where("events", "teamId", teamId), e => ServerJson.S(e, "type") == "game" || ServerJson.S(e, "eventType") == "game")["id"]!.ToString());
	}
}
