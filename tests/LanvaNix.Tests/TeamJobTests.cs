using LanvaNix.ApiServer;
using LanvaNix.Services;
using LanvaNix.Services.Authentication;
using LanvaNix.Services.Models;
using LanvaNix.Tests.Support;

namespace LanvaNix.Tests;

// Job B4 through the app's team service and API clients against the in-process backend.
[Collection(AppCollection.Name)]
public class TeamJobTests(TestApp app)
{
	[Fact]
	public async Task Create_a_team_and_read_it_back()
	{
		var auth = app.Get<AuthenticationService>();
		var email = $"{Guid.NewGuid():N}@team.org";
		await auth.CreateAccountAsync(new() { User = new() { Email = email, Password = "Abcdefg1", FirstName = "Ana", LastName = "Lee", DateOfBirth = "1990/01/01" } });
		var userId = J.S(app.Server.Store.Where("users", "email", email).Single(), "id");
		await auth.ActivateAccountAsync(J.S(app.Server.Store.Where("activations", "userId", userId).Single(), "token"));

		var teams = app.Get<TeamService>();
		var created = await teams.CreateTeamAsync(new CreateTeamRequest { Name = "Tigers U12" });
		var read = await teams.GetTeamByIdAsync(created.Id, forceUpdate: true);

		Assert.Equal("Tigers U12", read.Name);
		Assert.Equal("Tigers U12", J.S(app.Server.Store.Find("teams", created.Id), "name"));
		Assert.True((await auth.RefreshUserPermissionAsync()).TeamPermissions.Single(p => p.TeamId == created.Id).IsAdmin);
	}
}
