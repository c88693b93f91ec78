/*
 * Roster and guardian jobs (D1–D5, M5–M7) run from the app's start, signed in as a team's coach, through the pages'
 * view models against the in-process backend; each test checks what the user sees and what the backend holds.
 */
using System.Text.Json.Nodes;
using LanvaNix._Common.Cells;
using LanvaNix._Common.Cells.Models;
using LanvaNix.ApiServer;
using LanvaNix.Common;
using LanvaNix.Features;
using LanvaNix.Features.CreateOrganization.Models;
using LanvaNix.Features.Roster;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.Models;
using LanvaNix.Tests.Support;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;

namespace LanvaNix.Tests;

/// <summary>
/// Each test opens its own coach session against the shared server fixture and seeds only the
/// members it needs, so checks on stored rows filter by the session's team id.
/// </summary>
public class RosterJobTests : IClassFixture<ServerFixture>
{
	readonly ServerFixture server;

	public RosterJobTests(ServerFixture server) => this.server = server;

	[Fact]
	public async Task D1_the_roster_lists_players_and_staff_sorts_them_and_shares_the_team()
	{
		using var session = await Session.CoachAsync(server);
		var app = session.App;
		// Members created with accounts are rostered as players, while Dan Cole is added as staff
		// with no email.
		await AddMemberAsync(session, "Ben Young", "player", "7", await Session.CreateAccountAsync(server, "Ben", "Young"));
		await AddMemberAsync(session, "Cara Diaz", "player", "12", await Session.CreateAccountAsync(server, "Cara", "Diaz"));
		await AddMemberAsync(session, "Dan Cole", "staff");
		var roster = await OpenRosterAsync(session);

		// The default order is by first name, so Ben comes before Cara.
		await app.WaitUntilAsync(() => Names(roster) == "Ben Young,Cara Diaz", "the players by first name");
		// Each pair is a sort option and the order it should give. By last name, Diaz comes before
		// Young. By jersey number, 7 comes before 12, which shows the numbers compare as numbers,
		// since as text "12" would come first.
		foreach (var (sortBy, order) in new[] { (AppResources.LastName, "Cara Diaz,Ben Young"), (AppResources.JerseyNumber, "Ben Young,Cara Diaz") })
		{
			// The answer must be set before the command so that the sort prompt picks that option.
			app.Answer(sortBy);
			await app.OnUiAsync(() => roster.SortRosterCommand.Execute(null));
			await app.WaitUntilAsync(() => Names(roster) == order, $"the players by {sortBy}");
		}

		var page = await app.WaitForPageAsync<RosterPage>();
		// The staff view is switched through the page's staffBtn button, found by its name on the
		// page.
		await app.OnUiAsync(() => page.FindByName<Button>("staffBtn").SendClicked());
		// Pending staff are listed first: Dan Cole, added without an email, comes before the
		// active coach Ana Lee, under the two headers in that order.
		await app.WaitUntilAsync(() => roster.IsStaffView && Names(roster) == "Dan Cole,Ana Lee", "the staff: pending, then active");
		Assert.Equal([AppResources.PendingStaff, AppResources.ActiveStaff], roster.Items.OfType<HeaderCellModel>().Select(h => h.PrimaryText));

		// The console is captured while the share command runs, up to the [share] line, and the
		// share is checked through that line.
		var console = await AppHost.ConsoleOfAsync(() => app.OnUiAsync(() => roster.ShareTeamCommand.Execute(null)), "[share]");
		Assert.Contains($"[share] : {AppResources.ShareAppMessage}", console);
	}

	[Fact]
	public async Task D2_a_members_details_show_profile_contacts_and_stats_and_call_or_mail_them()
	{
		using var session = await Session.CoachAsync(server);
		var app = session.App;
		var email = await Session.CreateAccountAsync(server, "Ben", "Young");
		var ben = await AddMemberAsync(session, "Ben Young", "player", "7", email);
		// The phone number is written onto the stored persona row before the roster opens. Its ten
		// digits are expected back formatted as (555) 123-4567.
		server.Store.Find("personas", ben.PersonaId.ToString())["phoneNumbers"] = new JsonArray(new JsonObject { ["number"] = "5551234567" });
		// SeedStats gives the team a sport and the member some stats, so a stats module cell can
		// appear in the details.
		SeedStats(session.TeamId, ben.Id);
		// withTeamInfo puts the team's info in the query, which is how the page reads the team's
		// sport.
		var roster = await OpenRosterAsync(session, withTeamInfo: true);

		var details = await OpenDetailsAsync(session, roster, "Ben Young");
		await app.WaitUntilAsync(() => details.Items?.OfType<PlayerStatsModuleCellModel>().Any() == true, "the member's stats");
		var contact = details.Items.OfType<UserContactInfoModel>().Single();
		Assert.Equal(("Ben Young", "(555) 123-4567", email), (contact.UserName, contact.PhoneNumber, contact.EmailAddress));
		Assert.Contains(details.Items.OfType<InformationCellModel>(), i => i.Title == AppResources.JerseyNumber && i.Information == "7");
		// The module title joins the stat module's short name, Soccer, with the word Stats.
		Assert.Equal("Soccer Stats", details.Items.OfType<PlayerStatsModuleCellModel>().Single().StatModuleTitle);

		// A contact cell is built on the UI thread, and its non-public tap handlers are called
		// through reflection with each label's recognizer, as a real tap would call them.
		var console = await AppHost.ConsoleOfAsync(() => app.OnUiAsync(() =>
		{
			var cell = new UserContactInfoCell { BindingContext = contact };
			// In visual tree order, the first tap recognizer is the phone label's and the second
			// is the email label's.
			foreach (var (handler, tap) in new[] { ("PhoneNumberClicked", 0), ("EmailClicked", 1) })
			{
				var recognizer = cell.GetVisualTreeDescendants().OfType<Label>().SelectMany(l => l.GestureRecognizers).OfType<TapGestureRecognizer>().ElementAt(tap);
				typeof(UserContactInfoCell).GetMethod(handler, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
					.Invoke(cell, new object[] { recognizer, new TappedEventArgs(recognizer.CommandParameter) });
			}
		}), "[mail]");
		// The dial line carries the formatted number, and the mail line carries the address
		// followed by a colon.
		Assert.Contains("[dial] (555) 123-4567", console);
		Assert.Contains($"[mail] {email}: ", console);
	}

	[Fact]
	public async Task D3_a_player_is_added_and_edited_through_the_member_page_and_the_roster_shows_it()
	{
		using var session = await Session.CoachAsync(server);
		var app = session.App;
		// Positions are seeded before the roster opens with its team info, because the position
		// list is read for the team's sport.
		SeedPositions(session.TeamId);
		var roster = await OpenRosterAsync(session, withTeamInfo: true);

		// Answering Player picks the member type that the add action asks for.
		app.Answer(AppResources.Player);
		// The add action is the last item on the roster's tab bar.
		await app.OnUiAsync(() => roster.TabBarItems.ActionItems.Last().ActionItemCommand.Execute(null));
		var input = await InputAsync(app, (AppResources.FirstName, "Eli"), (AppResources.LastName, "Park"), (AppResources.Email, "eli@example.com"), (AppResources.JerseyNumber, "9"));
		await app.OnUiAsync(() => input.GetandOpenPositionsCommand.Execute(null));
		// Both seeded positions, Goalkeeper and Forward, must load before one can be picked.
		await app.WaitUntilAsync(() => input.Positions.Count == 2, "the sport's positions");
		await app.OnUiAsync(() =>
		{
			input.PositonSelectedCommand.Execute(input.Positions.Single(p => p.ItemTitle == "Goalkeeper"));
			input.GenderSelectedCommand.Execute(input.Genders.Single(g => g.ItemTitle == "Female"));
			input.SaveProfileCommand.Execute(null);
		});
		// The roster cell joins the jersey and the position's abbreviation: jersey 9 and
		// Goalkeeper give "#9 - GK".
		await app.WaitUntilAsync(() => Cell(roster, "Eli Park")?.SecondaryText == "#9 - GK", "the new player in the roster");
		var stored = server.Store.Where("roster_personas", "rosterId", session.TeamId).Single(m => J.Eq(m, "name", "Eli Park"));
		// The stored row keeps positions as a JSON array of abbreviations, the gender as the first
		// extended attribute's value, and the email inside the invitation.
		Assert.Equal(("9", "[\"GK\"]", "Female", "eli@example.com"), (J.S(stored, "jerseyNumber"), stored["positions"]?.ToJsonString(),
			J.S(stored["extendedAttributes"]?[0] as JsonObject, "value"), J.S(stored["invitation"] as JsonObject, "emailAddress")));

		var details = await OpenDetailsAsync(session, roster, "Eli Park");
		await app.OnUiAsync(() => details.TabBarItems.ActionItems.Single(a => a.ActionItemTitle == AppResources.Edit).ActionItemCommand.Execute(null));
		// Only the fields typed here change, so the first name Eli stays as it was loaded.
		input = await InputAsync(app, (AppResources.LastName, "Parker"), (AppResources.JerseyNumber, "10"));
		await app.OnUiAsync(() => input.SaveProfileCommand.Execute(null));
		await app.WaitUntilAsync(() => details.Items?.OfType<AvatarNavigationModel>().FirstOrDefault()?.SubLabel == "Eli Parker"
			&& details.Items.OfType<InformationCellModel>().Any(i => i.Title == AppResources.JerseyNumber && i.Information == "10"), "the edited details");
		await app.OnUiAsync(() => details.TabBarItems.ActionItems.Single(a => a.ActionItemTitle == AppResources.Edit).ActionItemCommand.Execute(null));
		// Opening Edit again with nothing typed shows what the page loaded from the saved member:
		// its edit fields hold first name, last name and jersey, in that order.
		input = await InputAsync(app);
		Assert.Equal(["Eli", "Parker", "10"], input.Items.OfType<EditFieldModel>().Select(f => f.EditableText));
		// Leaving by the back command without saving must change nothing, as the next assert on
		// the stored row checks.
		await app.OnUiAsync(() => input.Items.OfType<AvatarNavigationModel>().First().NavigateToBackCommand.Execute(null));
		await app.WaitForPageAsync<RosterMemberDetailsPage>();
		// stored is the same row object read before the edit and it shows the new values, so the
		// store updates rows in place.
		Assert.Equal(("Eli Parker", "10", "[\"GK\"]"), (J.S(stored, "name"), J.S(stored, "jerseyNumber"), stored["positions"]?.ToJsonString()));

		var photo = Path.Combine(Path.GetTempPath(), $"member-{Guid.NewGuid():N}.jpg");
		File.WriteAllBytes(photo, [0xFF, 0xD8, 0xFF, 0xD9]);
		// A small file under a unique temp name is queued as the next device pick, and the
		// ChooseFromLibrary answer sends the avatar command to the library.
		DevicePicks.EnqueueFile(photo);
		app.Answer(AppResources.ChooseFromLibrary);
		await app.OnUiAsync(() => details.Items.OfType<AvatarNavigationModel>().First().Avatar.UpdateAvatarCommand.Execute(null));
		// The headshot's imageUrls show up once the upload is stored, and the large URL ends with
		// the picked file's name.
		await app.WaitUntilAsync(() => J.S(J.Get(stored, "headshot") as JsonObject, "imageUrls") is not null, "the photo in the backend");
		Assert.EndsWith(Path.GetFileName(photo), J.S(stored["headshot"]["imageUrls"] as JsonObject, "large"));
		// Right after the pick, the page shows the local file path as the avatar.
		Assert.Equal(photo, details.Items.OfType<AvatarNavigationModel>().First().Avatar.ImageUrl);

		await app.OnUiAsync(() => details.Items.OfType<AvatarNavigationModel>().First().NavigateToBackCommand.Execute(null));
		// Going back, the roster shows the edit: jersey 10 and GK give "#10 - GK".
		await app.WaitUntilAsync(() => Cell(roster, "Eli Parker")?.SecondaryText == "#10 - GK", "the edited player in the roster");
	}

	[Fact]
	public async Task D3_a_staff_member_is_added_as_team_manager_and_the_flag_is_turned_off_on_the_details_page()
	{
		using var session = await Session.CoachAsync(server);
		var app = session.App;
		var roster = await OpenRosterAsync(session, withTeamInfo: true);

		// Answering Staff picks the staff form, which has the StaffRole field and the team manager
		// toggle.
		app.Answer(AppResources.Staff);
		await app.OnUiAsync(() => roster.TabBarItems.ActionItems.Last().ActionItemCommand.Execute(null));
		var input = await InputAsync(app, (AppResources.FirstName, "Gus"), (AppResources.LastName, "Hale"), (AppResources.Email, "gus@example.com"), (AppResources.StaffRole, "Trainer"));
		await app.OnUiAsync(() =>
		{
			// Running the toggle's command once turns team manager on before the save.
			input.Items.OfType<TeamManagerToggleViewItem>().Single().Command.Execute(null);
			input.SaveProfileCommand.Execute(null);
		});
		// Saving is asynchronous, so the row is polled for before Single reads it.
		await app.WaitUntilAsync(() => server.Store.Where("roster_personas", "rosterId", session.TeamId).Any(m => J.Eq(m, "name", "Gus Hale")), "the new staff member in the backend");
		var stored = server.Store.Where("roster_personas", "rosterId", session.TeamId).Single(m => J.Eq(m, "name", "Gus Hale"));
		// A staff member saved as team manager is stored with rosterRole staff and teamPermission
		// admin.
		Assert.Equal(("staff", "admin"), (J.S(stored, "rosterRole"), J.S(stored, "teamPermission")));

		var page = await app.WaitForPageAsync<RosterPage>();
		await app.OnUiAsync(() => page.FindByName<Button>("staffBtn").SendClicked());
		// On the staff view, the cell's secondary text is the staff role.
		await app.WaitUntilAsync(() => Cell(roster, "Gus Hale")?.SecondaryText == "Trainer", "the staff member in the roster");
		var details = await OpenDetailsAsync(session, roster, "Gus Hale");
		var toggle = details.Items.OfType<TeamManagerToggleViewItem>().Single();
		var personaId = J.S(stored, "personaId");
		Assert.True(toggle.Active);
		await app.OnUiAsync(() => toggle.Command.Execute(null));
		// Turning the flag off stores an empty teamPermission, not a missing one, and the view
		// model's member then shows the same empty value.
		await app.WaitUntilAsync(() => J.S(stored, "teamPermission") == "", "the flag off in the backend");
		await app.WaitUntilAsync(() => details.RosterMemberPersona?.TeamPermission == "", "the member's role");
		// The persona id is unchanged in the store and on the page, so the toggle updated the
		// existing member rather than creating a new persona.
		Assert.Equal((personaId, personaId), (J.S(stored, "personaId"), details.RosterMemberPersona.PersonaId.ToString()));
	}

	[Fact]
	public async Task D4_a_member_removed_from_the_details_page_is_gone_from_the_backend_and_the_roster()
	{
		using var session = await Session.CoachAsync(server);
		var app = session.App;
		var ben = await AddMemberAsync(session, "Ben Young", "player", "7", await Session.CreateAccountAsync(server, "Ben", "Young"));
		await AddMemberAsync(session, "Cara Diaz", "player", "12", await Session.CreateAccountAsync(server, "Cara", "Diaz"));
		var roster = await OpenRosterAsync(session);
		var details = await OpenDetailsAsync(session, roster, "Ben Young");

		// The Remove answer confirms the removal prompt.
		app.Answer(AppResources.Remove);
		await app.OnUiAsync(() => details.TabBarItems.ActionItems.Single(a => a.ActionItemTitle == AppResources.Remove).ActionItemCommand.Execute(null));
		await app.WaitForPageAsync<RosterPage>();
		// The removal returns to the roster, and the member's row is polled by its roster id until
		// Find returns null.
		await app.WaitUntilAsync(() => server.Store.Find("roster_personas", ben.Id) is null, "the member gone from the backend");
		await app.WaitUntilAsync(() => Names(roster) == "Cara Diaz", "the member gone from the roster");
	}

	[Fact]
	public async Task D5_members_are_invited_and_reinvited_by_email_from_the_roster_and_the_details_page()
	{
		using var session = await Session.CoachAsync(server);
		var app = session.App;
		// Find returns the live rows, so later waits see their invitation fields change. Dan has
		// no email and Eve has one.
		var dan = server.Store.Find("roster_personas", (await AddMemberAsync(session, "Dan Cole", "player", "5")).Id);
		var eve = server.Store.Find("roster_personas", (await AddMemberAsync(session, "Eve Holt", "player", "6", "eve@example.com")).Id);
		var roster = await OpenRosterAsync(session);
		// A member with no email shows as a missing-email cell, which is a kind of active member
		// cell, so Cell finds it by name.
		await app.WaitUntilAsync(() => Cell(roster, "Dan Cole") is RosterMemberMissingEmailItem, "the member missing an email");

		// This is the email typed into the prompt that the add-email command shows.
		app.Answer("dan@example.com");
		await app.OnUiAsync(() => ((RosterMemberMissingEmailItem)Cell(roster, "Dan Cole")).OnAddEmailClickCommand.Execute(null));
		// Once the email is added, the member's cell becomes a pending cell carrying that address.
		await app.WaitUntilAsync(() => (Cell(roster, "Dan Cole") as RosterPendingMemberItem)?.EmailAddress == "dan@example.com", "the invited member's email");
		app.Answer("dan.cole@example.com");
		await app.OnUiAsync(() => ((RosterPendingMemberItem)Cell(roster, "Dan Cole")).OnEditEmailClickCommand.Execute(null));
		await app.WaitUntilAsync(() => (Cell(roster, "Dan Cole") as RosterPendingMemberItem)?.EmailAddress == "dan.cole@example.com", "the changed email");
		await app.OnUiAsync(() => ((RosterPendingMemberItem)Cell(roster, "Dan Cole")).OnResendInviteClickCommand.Execute(null));
		await app.WaitUntilAsync(() => dan["invitation"]?["remindedAt"] is not null, "the reminder in the backend");
		// Dan's email was added, changed and reminded, and his invitation records a sentCount of
		// 3.
		Assert.Equal(("dan.cole@example.com", "3"), (J.S(dan["invitation"] as JsonObject, "emailAddress"), J.S(dan["invitation"] as JsonObject, "sentCount")));

		var details = await OpenDetailsAsync(session, roster, "Eve Holt");
		// On the details page, the pending member shows as a RosterPendingMemberItem with the same
		// edit and resend commands as the roster cell.
		var pending = details.Items.OfType<RosterPendingMemberItem>().Single();
		Assert.Equal("eve@example.com", pending.EmailAddress);
		app.Answer("eve.holt@example.com");
		await app.OnUiAsync(() => pending.OnEditEmailClickCommand.Execute(null));
		await app.WaitUntilAsync(() => details.Items.OfType<RosterPendingMemberItem>().Single().EmailAddress == "eve.holt@example.com", "the changed email on the details page");
		await app.OnUiAsync(() => pending.OnResendInviteClickCommand.Execute(null));
		await app.WaitUntilAsync(() => eve["invitation"]?["remindedAt"] is not null, "the reminder in the backend");
		// Eve's invitation came with the member and was then changed and reminded, and it records
		// a sentCount of 2.
		Assert.Equal(("eve.holt@example.com", "2"), (J.S(eve["invitation"] as JsonObject, "emailAddress"), J.S(eve["invitation"] as JsonObject, "sentCount")));
		// AlertsShown keeps every alert raised in the session, and Contains allows extra text
		// around the resource string.
		await app.WaitUntilAsync(() => app.AlertsShown.Count(a => a.Contains(AppResources.InviteSentSuccesfully)) == 2, "the second invite's alert");
	}

	/// <summary>
	/// Rosters a member straight through RosterService. A given email becomes the member's
	/// invitation, and without one the member has none.
	/// </summary>
	static Task<RosterPersona> AddMemberAsync(Session session, string name, string role, string jersey = null, string email = null) =>
		session.App.Get<RosterService>().AddRosteredPersonaAsync(new RosteringPersonaRequest
		{
			RosterId = session.TeamId, RosterRole = role, Name = name, JerseyNumber = jersey,
			Invitation = email is null ? null : new RosterInvitation { EmailAddress = email },
		});

	// The roster page, reached with the query that the team page's Roster tile sends (the team, and its info once read).
	static async Task<RosterViewModel> OpenRosterAsync(Session session, bool withTeamInfo = false)
	{
		var teams = session.App.Get<TeamService>();
		var team = await teams.GetTeamByIdAsync(session.TeamId, true);
		// The team's info is read only when asked for, by the team's OriginatorId; otherwise the
		// query carries null.
		var info = withTeamInfo ? await teams.TeamInfoAsync(team.OriginatorId, true) : null;
		await session.App.GoToAsync(Routes.Instance.TeamRosterRoute, RosterQueryProperty.Create(team, info));
		var roster = await session.App.ViewModelAsync<RosterPage, RosterViewModel>();
		// Waiting for the tab bar makes sure the page has loaded before tests use its actions.
		await session.App.WaitUntilAsync(() => roster.TabBarItems != null, "the roster's tab bar");
		return roster;
	}

	// A tap on the member's cell in the roster opens the member's details.
	static async Task<RosterMemberDetailsViewModel> OpenDetailsAsync(Session session, RosterViewModel roster, string name)
	{
		// The roster can fill after the page opens, so the wait polls until the named active cell
		// is listed; First takes the first match if names repeat.
		await session.App.WaitUntilAsync(() => roster.Items?.ToList().OfType<RosterActiveMemberItem>().Any(i => i.PrimaryText == name) == true, name);
		await session.App.OnUiAsync(() => roster.Items.OfType<RosterActiveMemberItem>().First(i => i.PrimaryText == name).OnCellClickCommand.Execute(null));
		var details = await session.App.ViewModelAsync<RosterMemberDetailsPage, RosterMemberDetailsViewModel>();
		await session.App.WaitUntilAsync(() => details.Items?.Count > 1, "the member's details");
		return details;
	}

	// The league's reference data for the team's sport: a current season, a stat module and the player's season and game stats.
	void SeedStats(string teamId, string memberId)
	{
		// The sport id is 700 plus the numeric team id, so team 3 gets sport 703. Each team gets
		// its own stat module, and the ids never meet the 800 base that SeedPositions uses.
		var sportId = 700 + int.Parse(teamId);
		server.Store.Find("teams", teamId)["sportId"] = sportId;
		// The member's originatorId, a p followed by its roster id, is the playerId that ties both
		// stats rows to this member.
		server.Store.Find("roster_personas", memberId)["originatorId"] = $"p{memberId}";
		// The season's seasonTeamId of 500 and subseason id of 600 are the teamId and subseasonId
		// that the season stats row is filed under.
		server.Store.Add("seasons", new JsonObject { ["teamId"] = teamId, ["current"] = true, ["seasonTeamId"] = 500, ["name"] = "2026",
			["subseasons"] = new JsonArray(new JsonObject { ["id"] = 600, ["current"] = true, ["name"] = "Spring" }) });
		server.Store.Add("stat_modules", new JsonObject { ["id"] = sportId, ["sportId"] = sportId, ["shortName"] = "Soccer",
			["statTypes"] = new JsonArray(new JsonObject { ["key"] = "goals", ["name"] = "Goals", ["abbrev"] = "G" }) });
		server.Store.Add("player_stats", new JsonObject { ["teamId"] = 500, ["subseasonId"] = 600, ["statModuleId"] = sportId, ["playerId"] = $"p{memberId}",
			["values"] = new JsonObject { ["goals"] = 3 } });
		// The game stats carry one result: 2 goals against LIO, beside the season total of 3.
		server.Store.Add("game_player_stats", new JsonObject { ["playerId"] = $"p{memberId}", ["statModuleId"] = sportId,
			["results"] = new JsonArray(new JsonObject { ["values"] = new JsonObject { ["goals"] = 2 }, ["event"] = new JsonObject { ["startDateTime"] = "2026-04-04T10:00:00Z" },
				["opponentTeam"] = new JsonObject { ["abbrev"] = "LIO" } }) });
	}

	// The member page that the roster's Add or the details page's Edit opens, once loaded, with what the user types into its fields.
	static async Task<RosterMemberInputViewModel> InputAsync(AppHost app, params (string Field, string Text)[] typed)
	{
		// The current page is checked first, so the view model is read only once the member page
		// is on top.
		await app.WaitUntilAsync(async () => await app.CurrentPageAsync() is RosterMemberInputPage, "the member page");
		var input = await app.ViewModelAsync<RosterMemberInputPage, RosterMemberInputViewModel>();
		// The Gender picker is taken as the sign that the fields are built. Each typed title must
		// match exactly one EditFieldModel, or Single throws.
		await app.WaitUntilAsync(() => input.Items?.OfType<BottomSheetPickerModel>().Any(p => p.Title == AppResources.Gender) == true, "the member page's fields");
		// Typing sets EditableText directly, and fields that are not named keep their loaded text.
		foreach (var (field, text) in typed)
			input.Items.OfType<EditFieldModel>().Single(f => f.EditFieldTitle == field).EditableText = text;
		return input;
	}

	// The team's sport (read through the team's info) and its positions, as the backend's reference data holds them.
	void SeedPositions(string teamId)
	{
		// The sport id is 800 plus the team id, so team 3 gets sport 803, which stays apart from
		// the 700 base in SeedStats.
		var sportId = 800 + int.Parse(teamId);
		server.Store.Find("teams", teamId)["sportId"] = sportId;
		// Two positions are seeded, matching the count that D3 waits for.
		foreach (var (name, abbrev) in new[] { ("Goalkeeper", "GK"), ("Forward", "FW") })
			server.Store.Add("positions", new JsonObject { ["sportId"] = sportId, ["name"] = name, ["abbrev"] = abbrev });
	}

	/// <summary>
	/// Returns null while the roster has no items or no active cell with that name.
	/// </summary>
	static RosterActiveMemberItem Cell(RosterViewModel roster, string name) =>
		roster.Items?.ToList().OfType<RosterActiveMemberItem>().FirstOrDefault(i => i.PrimaryText == name);

	/// <summary>
	/// Joins the active member names in list order with commas, or gives an empty string when there
	/// are no items, so that a wait can compare the whole order at once.
	/// </summary>
	static string Names(RosterViewModel roster) =>
		string.Join(",", roster.Items?.ToList().OfType<RosterActiveMemberItem>().Select(i => i.PrimaryText) ?? []);

}
