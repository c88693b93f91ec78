/*
 * Teams and roster jobs (B1, B4) driven through the app's own pages and view models, with the app started as
 * Program.Main starts it against the in-process backend; each test checks what the user sees and what the backend holds.
 */
using System.Net.Http.Json;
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
	const string Password = "Abcdefg1";

	readonly ServerFixture server;

	public TeamAndRosterJobTests(ServerFixture server) => this.server = server;

	// Starts the app signed in with a new, activated account; it shows the home team list.
	async Task<AppHost> SignedInAsync()
	{
		var email = $"{Guid.NewGuid():N}@team.org";
		using (var http = new HttpClient())
		{
			var response = await http.PostAsJsonAsync($"{server.Url}/user/users.json",
				new { user = new { email, password = Password, firstName = "Ana", lastName = "Lee", dateOfBirth = "1990/01/01" } });
			response.EnsureSuccessStatusCode();
		}
		server.Store.Where("users", "email", email).Single()["emailValidated"] = true;
		AppHost.ForgetSession();
		var app = await AppHost.StartAsync(server.Url);
		await app.WaitForLocationAsync("//login");
		await app.Get<AuthenticationService>().AuthenticateUserAsync(email, Password);
		await app.WaitForLocationAsync("//home/team");
		return app;
	}

	[Fact]
	public async Task B1_my_teams_show_on_home()
	{
		using var app = await SignedInAsync();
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
		using var app = await SignedInAsync();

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
