/*
 * Checks the team extension rules through two small fixtures: Team builds a team with id T1 in
 * organisation 7 from an originator system, type and role list, and Permission wraps at most one
 * team and one organisation permission. Each test then asserts what the extensions must give for
 * role flags, team type, event and game editing rights, and avatar colours.
 */
using LanvaNix.ExtensionMethods;
using LanvaNix.Services.Authentication;
using LanvaNix.Services.Model;
using LanvaNix.Services.Models;
using static LanvaNix.ExtensionMethods.TSTeamExtensions;

namespace LanvaNix.Tests;

// The team list, team details and roster jobs show, sort and unlock teams by these role and permission rules.
public class TeamRulesTests
{
	/// <summary>
	/// Id T1 and organisation 7 are fixed so the permission tests can match or miss them by
	/// changing only the permission side.
	/// </summary>
	static TSTeam Team(string system, string type, params string[] roles) => new()
	{
		Id = "T1",
		OrgDetails = new OrgDetails { Id = 7 },
		OriginatorSystem = system,
		OriginatorType = type,
		UserTeamRoles = roles.ToList(),
	};

	/// <summary>
	/// A null argument gives an empty list rather than a list holding null, so Permission() means
	/// no permissions at all.
	/// </summary>
	static UserPermission Permission(TeamPermission team = null, OrganizationPermission org = null) => new()
	{
		TeamPermissions = team is null ? new() : new() { team },
		OrganizationPermissions = org is null ? new() : new() { org },
	};

	[Fact]
	public void Roles_decide_fan_rostered_mine_and_favorite()
	{
		var fan = Team("TeamService", "independent_team", "FAN");
		Assert.True(fan.IsFan());
		Assert.False(fan.IsRostered());
		Assert.True(fan.IsFavorite());

		// a roster member or an admin is never shown as a fan
		Assert.False(Team("TeamService", "independent_team", "fan", "Roster Member").IsFan());
		var admin = Team("TeamService", "independent_team", "fan");
		admin.IsAdmin = true;
		Assert.False(admin.IsFan());
		Assert.True(admin.IsFavorite());

		var rostered = Team("TeamService", "independent_team", "roster member");
		Assert.True(rostered.IsRostered());
		Assert.False(rostered.IsMyTeam());
		Assert.False(rostered.IsFavorite());
		// A rostered team only becomes "my team", and so a favourite, once it holds a trigger
		// roster persona with a persona set.
		rostered.TriggerRosterPersonas = new() { new TriggerRosterPersona { Persona = new RosterPersona() } };
		Assert.True(rostered.IsMyTeam());
		Assert.True(rostered.IsFavorite());
	}

	[Fact]
	public void Originator_system_and_type_together_give_the_team_type()
	{
		// System and type must pair up: "Ngin" with a season type gives Undefined, while case
		// differences such as "ngin" and "TEAM_INSTANCE" still match.
		Assert.Equal(TeamType.NginTeam, Team("ngin", "TEAM_INSTANCE").TeamOriginatorType());
		Assert.Equal(TeamType.SeasonTeam, Team("StatNgin", "season_team").TeamOriginatorType());
		Assert.Equal(TeamType.IndependentTeam, Team("TeamService", "independent_team").TeamOriginatorType());
		Assert.Equal(TeamType.Undefined, Team("Ngin", "season_team").TeamOriginatorType());
		Assert.Equal(TeamType.Undefined, Team(null, null).TeamOriginatorType());
	}

	[Fact]
	public void Events_and_games_of_independent_teams_need_team_or_organisation_admin()
	{
		var team = Team("TeamService", "independent_team");
		// For an independent team the games flag alone is not enough, and the team admin must
		// match the team id with case ignored ("t1" against "T1").
		Assert.False(team.CanCreateAndEditEventOrGame(Permission()));
		Assert.False(team.CanCreateAndEditEventOrGame(Permission(new TeamPermission { TeamId = "T1", CreateAndEditGamesAllowed = true })));
		Assert.False(team.CanCreateAndEditEventOrGame(Permission(new TeamPermission { TeamId = "T2", IsAdmin = true })));
		Assert.True(team.CanCreateAndEditEventOrGame(Permission(new TeamPermission { TeamId = "t1", IsAdmin = true })));
		// The organisation permission's OrgId string "7" is expected to match the team's numeric
		// OrgDetails.Id 7, while "8" does not.
		Assert.True(team.CanCreateAndEditEventOrGame(Permission(org: new OrganizationPermission { OrgId = "7", IsAdmin = true })));
		Assert.False(team.CanCreateAndEditEventOrGame(Permission(org: new OrganizationPermission { OrgId = "8", IsAdmin = true })));
	}

	[Fact]
	public void Season_teams_take_the_game_permission_and_undefined_teams_never_allow()
	{
		var season = Team("StatNgin", "season_team");
		// Season teams reverse the team-level rule: the games flag allows and team admin alone
		// does not, while organisation admin still allows.
		Assert.True(season.CanCreateAndEditEventOrGame(Permission(new TeamPermission { TeamId = "T1", CreateAndEditGamesAllowed = true })));
		Assert.False(season.CanCreateAndEditEventOrGame(Permission(new TeamPermission { TeamId = "T1", IsAdmin = true })));
		Assert.True(season.CanCreateAndEditEventOrGame(Permission(org: new OrganizationPermission { OrgId = "7", IsAdmin = true })));

		// An Undefined team type refuses even when every team flag is set.
		Assert.False(Team("Other", "team").CanCreateAndEditEventOrGame(Permission(new TeamPermission { TeamId = "T1", IsAdmin = true, CreateAndEditGamesAllowed = true })));
	}

	[Fact]
	public void Team_colour_reads_hex_rgb_and_rgba_and_falls_back_to_black()
	{
		Assert.Equal(Color.FromRgb(0x12, 0x34, 0x56), "#123456".GetTeamAvatarColor());
		// rgb channels are whole numbers in 0 to 255, while rgba alpha is already a fraction; for
		// example 10 becomes 10/255 and 0.5 stays 0.5.
		Assert.Equal(Color.FromRgb(10, 20, 30), "rgb(10, 20, 30)".GetTeamAvatarColor());
		Assert.Equal(Color.FromRgba(10 / 255f, 20 / 255f, 30 / 255f, 0.5f), "rgba(10,20,30,0.5)".GetTeamAvatarColor());
		// Named colours are not read, so "blue" falls back to black, as does a team with no colour
		// set.
		Assert.Equal(Colors.Black, "blue".GetTeamAvatarColor());
		Assert.Equal(Colors.Black, new TSTeam().GetAvatarColor());
	}
}
