/*
 * Teams and roster jobs (B1, B4) driven through the app's own pages and view models, with the app started as
 * Program.Main starts it against the in-process backend; each test checks what the user sees and what the backend holds.
 */
using System.Text.Json.Nodes;
using LanvaNix.ApiServer;
using LanvaNix.Common;
using LanvaNix.Features;
using LanvaNix.Services;
using LanvaNix.Services.Authentication;
using LanvaNix.Services.Model;
using LanvaNix.Services.Models;
using LanvaNix.Tests.Support;

namespace LanvaNix.Tests;

public class TeamAndRosterJobTests : IClassFixture<ServerFixture>
{
	readonly ServerFixture server;

	public TeamAndRosterJobTests(ServerFixture server) => this.server = server;

	[Fact]
	public async Task B1_my_teams_show_on_home()
	{
		using var session = await Session.SignedInAsync(server);
		var app = session.App;
		var team = await app.Get<TeamService>().CreateTeamAsync(new CreateTeamRequest { Name = "Tigers U12", AddFavorites = true });

		await app.GoToAsync("//home/team");
		var list = await app.ViewModelAsync<TeamListPage, TeamListViewModel>();
		await app.OnUiAsync(() => list.ReloadPage());

		await app.WaitUntilAsync(() => list.Items?.OfType<TeamHomeItem>().Any(i => i.TeamName == "Tigers U12") == true, "the team on home");
		Assert.NotNull(server.Store.Find("teams", team.Id));
	}

	[Fact]
	public async Task B4_a_user_creates_a_team()
	{
		if (!server.Store.Where("sports", "sportKey", "soccer").Any())
		{
			server.Store.Add("sports", new JsonObject { ["sportKey"] = "soccer", ["name"] = "Soccer" });
		}
		using var session = await Session.SignedInAsync(server);
		var app = session.App;

		await app.GoToAsync(Routes.Instance.CreateOrEditTeamRoute);
		var create = await app.ViewModelAsync<CreateTeamPage, CreateTeamViewModel>();
		await app.WaitUntilAsync(() => create.SportsCollectionViewItems?.Count > 0 && create.AgeGroupsCollectionViewItems?.Count > 0, "sports and age groups");
		await app.OnUiAsync(() =>
		{
			create.TeamNameViewItem.Value = "Lions U10";
			create.SportItemSelectedCommand.Execute(create.SportsCollectionViewItems.First());
			create.AgeGroupItemSelectedCommand.Execute(create.AgeGroupsCollectionViewItems.First());
			create.Venue = new Venue { Name = "North Field" };
			create.SaveTeamCommand.Execute(null);
		});

		await app.WaitUntilAsync(() => server.Store.Where("teams", "name", "Lions U10").Any(), "the team in the backend");
		var team = server.Store.Where("teams", "name", "Lions U10").Single();
		await app.WaitUntilAsync(() => server.Store.Where("roster_personas", "rosterId", J.S(team, "id")).Any(), "me on its roster");
	}
}
