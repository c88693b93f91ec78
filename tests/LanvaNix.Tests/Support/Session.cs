using System.Net.Http.Json;
using LanvaNix.Services;
using LanvaNix.Services.Authentication;
using LanvaNix.Services.Models;
using ServerJson = LanvaNix.ApiServer.J;

namespace LanvaNix.Tests.Support;

/// <summary>
/// The sign-in and setup that the job tests share: an account the backend holds, the app started with it signed in,
/// and, for a coach, a team that the user created.
/// </summary>
public sealed class Session : IDisposable
{
	public const string Password = "Abcdefg1";

	public AppHost App { get; private init; }
	public string Email { get; private init; }
	public string UserId { get; private init; }
	public string TeamId { get; private set; }
	public string PersonaId { get; private set; }

	// An account the backend holds, its email activated, nobody signed in with it.
	public static async Task<string> CreateAccountAsync(ServerFixture server, string firstName = "Ana", string lastName = "Lee")
	{
		var email = $"{Guid.NewGuid():N}@team.org";
		using var http = new HttpClient();
		var response = await http.PostAsJsonAsync($"{server.Url}/user/users.json",
			new { user = new { email, password = Password, firstName, lastName, dateOfBirth = "1990/01/01" } });
		response.EnsureSuccessStatusCode();
		server.Store.Where("users", "email", email).Single()["emailValidated"] = true;
		return email;
	}

	// Starts the app on a device with no session and signs a new account in; the app shows home.
	public static async Task<Session> SignedInAsync(ServerFixture server)
	{
		var email = await CreateAccountAsync(server);
		AppHost.ForgetSession();
		var app = await AppHost.StartAsync(server.Url);
		await app.WaitForLocationAsync("//login");
		await app.Get<AuthenticationService>().AuthenticateUserAsync(email, Password);
		await app.WaitForLocationAsync("//home/team");
		return new Session { App = app, Email = email, UserId = ServerJson.S(server.Store.Where("users", "email", email).Single(), "id") };
	}

	// A signed-in user who created a team and so coaches it: the calls that the create page's save makes (the team,
	// its creator on the roster as admin staff, the user's rights read again).
	public static async Task<Session> CoachAsync(ServerFixture server, string teamName = "Tigers U12")
	{
		var session = await SignedInAsync(server);
		var auth = session.App.Get<AuthenticationService>();
		var team = await session.App.Get<TeamService>().CreateTeamAsync(new CreateTeamRequest { Name = teamName, AddFavorites = true, Status = "active" });
		var persona = await auth.GetUserSelfPersonaAsync(false);
		await session.App.Get<RosterService>().AddRosteredPersonaAsync(new RosteringPersonaRequest
		{
			RosterId = team.Id, RosterRole = "staff", TeamPermission = "admin", Name = persona.FirstLastName, PersonaId = persona.Id,
		});
		await auth.RefreshUserPermissionAsync();
		session.TeamId = team.Id;
		session.PersonaId = persona.Id.ToString();
		return session;
	}

	// One more team that the signed-in user creates and so coaches, made as CoachAsync makes its team; the team's id.
	public async Task<string> CoachAnotherTeamAsync(string teamName)
	{
		var auth = App.Get<AuthenticationService>();
		var team = await App.Get<TeamService>().CreateTeamAsync(new CreateTeamRequest { Name = teamName, AddFavorites = true, Status = "active" });
		var persona = await auth.GetUserSelfPersonaAsync(false);
		await App.Get<RosterService>().AddRosteredPersonaAsync(new RosteringPersonaRequest
		{
			RosterId = team.Id, RosterRole = "staff", TeamPermission = "admin", Name = persona.FirstLastName, PersonaId = persona.Id,
		});
		await auth.RefreshUserPermissionAsync();
		return team.Id;
	}

	public void Dispose() => App.Dispose();
}
