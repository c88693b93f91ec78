/*
 * Stats and standings (J1, J2), news (K1, K2) and galleries (L1-L5), each run from the app's start against the in-process
 * backend: a signed-in coach opens the team's hub from the home list, taps the area's tile and works through the commands
 * the pages bind. The team's tiles, seasons, stats, articles and galleries are what the backend holds (server.Store).
 */
using System.Text.Json.Nodes;
using LanvaNix.Features;
using LanvaNix.Tests.Support;
using Microsoft.Maui.Controls;
using ServerJson = LanvaNix.ApiServer.J;

namespace LanvaNix.Tests;

public class StatsNewsAndGalleryJobTests : IClassFixture<ServerFixture>
{
	readonly ServerFixture server;

	public StatsNewsAndGalleryJobTests(ServerFixture server) => this.server = server;

	// The coach's team with one current season (its team instance is the team) and the hub's tiles the backend names.
	async Task<Session> CoachWithSeasonAsync(params string[] tiles)
	{
		var session = await Session.CoachAsync(server);
		var team = server.Store.Find("teams", session.TeamId);
		team["sportId"] = 1;
		team["seasons"] = JsonNode.Parse($$"""[{"id": 40, "name": "2026", "current": true, "seasonTeamId": {{session.TeamId}}, "subseasons": [{"id": 41, "name": "Spring", "current": true}]}]""");
		foreach (var tile in tiles)
		{
			server.Store.Add("menu_items", new JsonObject { ["teamId"] = session.TeamId, ["displayName"] = tile });
		}
		return session;
	}

	// From the home list's team card to the hub, then the tile's command.
	static async Task OpenTileAsync(Session session, MenuItemsEnum type)
	{
		var app = session.App;
		var home = await app.ViewModelAsync<TeamListPage, TeamListViewModel>();
		TeamHomeItem card = null;
		await app.WaitUntilAsync(async () => (card = await app.OnUiAsync(() => home.Items?.OfType<TeamHomeItem>().FirstOrDefault(i => i.Team.Id == session.TeamId))) != null, "the team's card");
		await app.OnUiAsync(() => card.ShowTeamDetailsCommand.Execute(card));
		var hub = await app.ViewModelAsync<TeamDetailsPage, TeamDetailsViewModel>();
		TeamDetailOptionItem tile = null;
		await app.WaitUntilAsync(async () => (tile = await app.OnUiAsync(() => Tiles(hub).FirstOrDefault(t => t.Type == type))) != null, $"the {type} tile");
		await app.OnUiAsync(() => tile.OptionCommand.Execute(null));
	}

	static IEnumerable<TeamDetailOptionItem> Tiles(TeamDetailsViewModel hub) => (hub.Items ?? []).SelectMany(i => i switch
	{
		TeamDetailOptionItem one => [one],
		Group2TeamDetailOption two => two.Items,
		Group3TeamDetailOption three => three.Items,
		_ => Enumerable.Empty<TeamDetailOptionItem>(),
	});

	[Fact]
	public async Task J1_season_stats_show_the_players_and_the_team_tab()
	{
		using var session = await CoachWithSeasonAsync("Stats");
		var app = session.App;
		var (ana, ben) = (Player(session, "Ana", "Diaz", "7"), Player(session, "Ben", "Cole", "9"));
		server.Store.Add("stat_modules", JsonNode.Parse("""{"id": "101", "sportId": 1, "shortName": "Batting", "statTypes": [{"key": "h", "name": "Hits", "abbrev": "H"}, {"key": "r", "name": "Runs", "abbrev": "R"}]}""").AsObject());
		server.Store.Add("player_stats", JsonNode.Parse($$$"""{"teamId": {{{session.TeamId}}}, "subseasonId": 41, "statModuleId": "101", "playerId": "{{{ana}}}", "values": {"h": 3, "r": 1}}""").AsObject());
		server.Store.Add("player_stats", JsonNode.Parse($$$"""{"teamId": {{{session.TeamId}}}, "subseasonId": 41, "statModuleId": "101", "playerId": "{{{ben}}}", "values": {"h": 5, "r": 2}}""").AsObject());
		server.Store.Add("team_stats", JsonNode.Parse($$$"""{"teamId": {{{session.TeamId}}}, "subseasonId": 41, "currentTeamStats": [{"statModuleId": "101", "values": {"h": 8, "r": 3}}], "opponentStats": [{"statModuleId": "101", "values": {"h": 6, "r": 2}}]}""").AsObject());

		await OpenTileAsync(session, MenuItemsEnum.Stats);
		var page = await app.WaitForPageAsync<StatsPage>();
		var stats = await app.OnUiAsync(() => (StatsViewModel)page.BindingContext);
		await app.WaitUntilAsync(() => stats.Items?.Count > 0, "the players' stats");

		var module = Assert.IsType<PlayerStatsModuleCellModel>(Assert.Single(stats.Items));
		Assert.Equal("Batting", module.StatModuleTitle);
		Assert.Equal(["Ben", "Ana"], module.PlayersNamesItems.OfType<PlayerNameModel>().Select(p => p.PlayersFirstName));
		Assert.Equal(["H|5|3", "R|2|1"], module.PlayersStatsItems.Select(c => string.Join("|", c.StatsList.Select(s => s is PlayerStatModel v ? v.PlayerStat : s.HeaderTitle))));

		await app.OnUiAsync(() => page.FindByName<Button>("teamStatsBtn").SendClicked());
		await app.WaitUntilAsync(() => stats.IsOnTeamStats && stats.Items?.FirstOrDefault() is TeamStatsHeaderModel, "the team's stats");
		Assert.Equal(["Batting", "Hits 8:6", "Runs 3:2"], stats.Items.Cast<TeamStatsModel>().Select(s => s is TeamStatsHeaderModel h ? h.StatModuleTitle : $"{s.StatTitle} {s.CurrentTeamStat}:{s.OpponentTeamStat}"));
	}

	string Player(Session session, string first, string last, string jersey) => ServerJson.S(server.Store.Add("roster_personas", new JsonObject
	{
		["rosterId"] = session.TeamId, ["firstName"] = first, ["lastName"] = last, ["jerseyNumber"] = jersey, ["rosterRole"] = "player",
	}), "id");
}
