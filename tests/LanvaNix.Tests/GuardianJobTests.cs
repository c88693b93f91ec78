/*
 * Guardian jobs (M5–M7) run from the app's start, signed in as a team's coach whose household member plays on the
 * team: a guardian added from the member's roster details, removed and re-invited from the household member's page,
 * through the pages' view models against the in-process backend; each test checks what the user sees and what the
 * backend holds.
 */
using System.Text.Json.Nodes;
using LanvaNix._Common.Cells;
using LanvaNix._Common.Cells.Models;
using LanvaNix.ApiServer;
using LanvaNix.Features;
using LanvaNix.Features.Account;
using LanvaNix.Features.Account.GuardedAccount;
using LanvaNix.Features.Roster;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.Models;
using LanvaNix.Tests.Support;

namespace LanvaNix.Tests;

/// <summary>
/// The tests share one ServerFixture, so each test seeds its own child persona and reads back only
/// the rows filtered by that persona's id.
/// </summary>
public class GuardianJobTests : IClassFixture<ServerFixture>
{
	readonly ServerFixture server;

	public GuardianJobTests(ServerFixture server) => this.server = server;

	[Fact]
	public async Task M5_a_guardian_is_invited_from_a_members_details_and_shows_as_pending()
	{
		using var session = await Session.CoachAsync(server);
		var app = session.App;
		// The child is rostered before the roster opens, so the cell that MemberDetailsAsync looks
		// for by name is there to tap.
		var childId = await ChildOnTheTeamAsync(session);
		var details = await MemberDetailsAsync(session, "Milo Lee");

		// The Guardian action on the details tab bar opens the add-a-guardian page.
		await app.OnUiAsync(() => details.TabBarItems.ActionItems.Single(i => i.ActionItemTitle == AppResources.Guardian).ActionItemCommand.Execute(null));
		var add = await app.ViewModelAsync<AddAGuardianPage, AddAGuardianViewModel>();
		// The address has nothing after the @ that looks like a domain, and the page is expected
		// to refuse it by showing the field's error message.
		await app.OnUiAsync(() => { add.EmailAddressViewItem.Value = "gran@family"; add.SendInviteCommand.Execute(null); });
		await app.WaitUntilAsync(() => add.EmailAddressViewItem.ShowMessageError, "the invalid email's message");
		// No persona_listenees row for the child shows that the refused address never reached the
		// backend.
		Assert.Empty(server.Store.Where("persona_listenees", "personaId", childId));
		await app.OnUiAsync(() => { add.EmailAddressViewItem.Value = "gran@family.org"; add.SendInviteCommand.Execute(null); });

		// A valid address sends the invite and returns to the details page, which then lists a
		// pending invitation carrying that address.
		await app.WaitForPageAsync<RosterMemberDetailsPage>();
		await app.WaitUntilAsync(() => Pending(details.Items)?.EmailAddress == "gran@family.org", "the pending guardian in the details");
		// Single also proves that the refused attempt left no second row.
		var invite = server.Store.Where("persona_listenees", "personaId", childId).Single();
		Assert.Equal(("gran@family.org", "pending"), (J.S(invite, "listeneeEmailAddress"), J.S(invite, "status")));

		// A guardian with an account is accepted at once and shows by name.
		var email = await Session.CreateAccountAsync(server, "Gus", "Gray");
		// The same details view model is still in use after the pushed page closes, so its action
		// opens the add page again, and a fresh AddAGuardian view model is read after the
		// navigation.
		await app.OnUiAsync(() => details.TabBarItems.ActionItems.Single(i => i.ActionItemTitle == AppResources.Guardian).ActionItemCommand.Execute(null));
		add = await app.ViewModelAsync<AddAGuardianPage, AddAGuardianViewModel>();
		await app.OnUiAsync(() => { add.EmailAddressViewItem.Value = email; add.SendInviteCommand.Execute(null); });
		await app.WaitForPageAsync<RosterMemberDetailsPage>();
		// An accepted guardian shows as a UserContactInfoModel with the account's full name
		// instead of as a pending invitation.
		await app.WaitUntilAsync(() => details.Items?.OfType<UserContactInfoModel>().Any(c => (c.UserName, c.EmailAddress) == ("Gus Gray", email)) == true, "the accepted guardian by name");
	}

	[Fact]
	public async Task M6_a_guardian_is_removed_from_a_household_members_page()
	{
		using var session = await Session.CoachAsync(server);
		var app = session.App;
		var childId = await ChildOnTheTeamAsync(session);
		var email = await Session.CreateAccountAsync(server, "Gus", "Gray");
		// The guardian is attached through the refit service, which skips the add page. The
		// address belongs to an existing account, so the guardian shows by name, as the next
		// asserts check.
		await app.Get<SEUserPersonaRefitProviderService>().PostPersonaListeneesAsync(new AddGuardianToHouseHoldMemeber { Email = email, PersonaId = childId });
		var (account, guarded) = await GuardedAccountAsync(app);
		// The household cell's secondary text lists every guardian, with the coach first, joined
		// by a comma and a space and placed in the GuardiansLists format.
		Assert.Equal(string.Format(AppResources.GuardiansLists, "Ana Lee, Gus Gray"), Household(account).SecondaryText);
		Assert.Equal([("Ana Lee", session.Email), ("Gus Gray", email)], guarded.GuardedAccountItems.OfType<UserContactInfoModel>().Select(c => (c.UserName, c.EmailAddress)));

		// The answer is set before the tap so that the prompt raised by the removal is answered
		// with RemoveGuardian.
		app.Answer(AppResources.RemoveGuardian);
		await app.OnUiAsync(() => guarded.TabBarItems.ActionItems.Single(i => i.ActionItemTitle == AppResources.Guardian).ActionItemCommand.Execute(null));
		var remove = await app.ViewModelAsync<RemoveGuardianPage, RemoveGuardianViewModel>();
		// Two guardians are shown on the page, but the removal list is expected to hold one.
		await app.WaitUntilAsync(() => remove.RemoveGuardianItems?.Count == 1, "the guardian to remove");
		// The item is selected first and the remove command runs next, both in one UI step.
		await app.OnUiAsync(() => { remove.RemoveGuardianItems.Single().SelectItemCommand.Execute(null); remove.RemoveGuardianCommand.Execute(null); });

		await app.WaitForPageAsync<GuardedAccountPage>();
		await app.WaitUntilAsync(() => guarded.GuardedAccountItems?.OfType<UserContactInfoModel>().Any(c => c.UserName == "Gus Gray") == false, "the guardian gone from the page");
		// The empty query shows that the link row itself was deleted from the backend, not only
		// dropped from the page.
		Assert.Empty(server.Store.Where("persona_listenees", "personaId", childId));
	}

	[Fact]
	public async Task M7_a_pending_guardians_invite_is_resent_from_the_details_and_the_household_members_page()
	{
		using var session = await Session.CoachAsync(server);
		var app = session.App;
		var childId = await ChildOnTheTeamAsync(session);
		// The address has no account, so the invite stays pending.
		await app.Get<SEUserPersonaRefitProviderService>().PostPersonaListeneesAsync(new AddGuardianToHouseHoldMemeber { Email = "gran@family.org", PersonaId = childId });
		// The row is read once and polled later. The waits on invitesSent only pass if the store
		// updates this same JsonObject in place.
		var invite = server.Store.Where("persona_listenees", "personaId", childId).Single();
		var details = await MemberDetailsAsync(session, "Milo Lee");

		await app.WaitUntilAsync(() => Pending(details.Items) != null, "the pending guardian in the details");
		await app.OnUiAsync(() => Pending(details.Items).ResendInviteCommand.Execute(null));
		// The resend from the details page takes the stored count from 1 to 2.
		await app.WaitUntilAsync(() => J.S(invite, "invitesSent") == "2", "the resend in the backend");
		// StartsWith allows the alert text to carry more after the resource string. AlertsShown
		// keeps every alert, which is why the second resend expects a count of two.
		await app.WaitUntilAsync(() => app.AlertsShown.Count(a => a.StartsWith(AppResources.InviteSentSuccesfully)) == 1, "the sent alert");

		// The household member's page offers the same pending model type, so Pending serves both
		// lists.
		var (_, guarded) = await GuardedAccountAsync(app);
		await app.OnUiAsync(() => Pending(guarded.GuardedAccountItems).ResendInviteCommand.Execute(null));
		// The second resend, from the household member's page, takes the count from 2 to 3.
		await app.WaitUntilAsync(() => J.S(invite, "invitesSent") == "3", "the second resend in the backend");
		await app.WaitUntilAsync(() => app.AlertsShown.Count(a => a.StartsWith(AppResources.InviteSentSuccesfully)) == 2, "the second sent alert");
	}

	// The coach's household member (a persona of the coach's account) added to the coach's team as a player; its persona id.
	async Task<string> ChildOnTheTeamAsync(Session session)
	{
		// The persona has the type other and the coach's user id, which makes it a household
		// member of the coach's account.
		var child = server.Store.Add("personas", new JsonObject
		{
			["type"] = "other", ["userId"] = J.Num(session.UserId), ["firstName"] = "Milo", ["lastName"] = "Lee",
		});
		// The child is rostered as a player on the coach's team, using the id the store assigned
		// to the persona when it was added.
		await session.App.Get<RosterService>().AddRosteredPersonaAsync(new RosteringPersonaRequest
		{
			RosterId = session.TeamId, RosterRole = "player", Name = "Milo Lee", PersonaId = (int)child["id"],
		});
		return J.S(child, "id");
	}

	// Home, the team's hub, its Roster tile, and a tap on the member's cell.
	async Task<RosterMemberDetailsViewModel> MemberDetailsAsync(Session session, string name)
	{
		var app = session.App;
		// Seeding a menu item named Roster for the team gives the hub the Roster tile that Tile
		// looks for.
		server.Store.Add("menu_items", new JsonObject { ["teamId"] = session.TeamId, ["displayName"] = "Roster" });
		await app.GoToAsync("//home/team");
		var home = await app.ViewModelAsync<TeamListPage, TeamListViewModel>();
		// ReloadPage makes home fetch again so that the coach's team appears.
		await app.OnUiAsync(() => home.ReloadPage());
		await app.WaitUntilAsync(() => home.Items?.OfType<TeamHomeItem>().Any() == true, "the team on home");
		// The command takes the team item itself as its parameter.
		await app.OnUiAsync(() => home.Items.OfType<TeamHomeItem>().Single().ShowTeamDetailsCommand.Execute(home.Items.OfType<TeamHomeItem>().Single()));
		var hub = await app.ViewModelAsync<TeamDetailsPage, TeamDetailsViewModel>();
		await app.WaitUntilAsync(() => Tile(hub) != null, "the roster tile");
		await app.OnUiAsync(() => Tile(hub).OptionCommand.Execute(null));
		var roster = await app.ViewModelAsync<RosterPage, RosterViewModel>();
		await app.WaitUntilAsync(() => Member(roster, name) != null, name);
		await app.OnUiAsync(() => Member(roster, name).OnCellClickCommand.Execute(null));
		var details = await app.ViewModelAsync<RosterMemberDetailsPage, RosterMemberDetailsViewModel>();
		// Both conditions are needed because callers use Items for the guardian cells and
		// TabBarItems for the Guardian action.
		await app.WaitUntilAsync(() => details.Items?.Count > 1 && details.TabBarItems != null, "the member's details");
		return details;
	}

	// The account tab and a tap on the household member's cell.
	static async Task<(AccountViewModel, GuardedAccountViewModel)> GuardedAccountAsync(AppHost app)
	{
		await app.GoToAsync("//home/account");
		var account = await app.ViewModelAsync<AccountPage, AccountViewModel>();
		// Household uses SingleOrDefault, so the account page must list at most one household
		// cell; a second one would throw inside the wait.
		await app.WaitUntilAsync(() => Household(account) != null, "the household member");
		await app.OnUiAsync(() => Household(account).OnCellClickCommand.Execute(null));
		var guarded = await app.ViewModelAsync<GuardedAccountPage, GuardedAccountViewModel>();
		await app.WaitUntilAsync(() => guarded.GuardedAccountItems?.Count > 0, "the household member's page");
		return (account, guarded);
	}

	/// <summary>
	/// The hub nests its tiles in two- and three-tile groups. Flattening them, with a lone tile
	/// kept as a one-item list and anything else dropped, finds the Roster tile wherever it sits.
	/// ToList walks a copy of the items.
	/// </summary>
	static TeamDetailOptionItem Tile(TeamDetailsViewModel hub) => hub.Items?.ToList()
		.SelectMany(i => i switch { Group3TeamDetailOption g => g.Items, Group2TeamDetailOption g => g.Items, TeamDetailOptionItem t => [t], _ => [] })
		.FirstOrDefault(t => t.Type == MenuItemsEnum.Roster);

	static RosterActiveMemberItem Member(RosterViewModel roster, string name) =>
		roster.Items?.ToList().OfType<RosterActiveMemberItem>().FirstOrDefault(i => i.PrimaryText == name);

	static PersonaAvatarPrimarySecondaryStackedActionCellModel Household(AccountViewModel account) =>
		account.AccountItems?.ToList().OfType<PersonaAvatarPrimarySecondaryStackedActionCellModel>().SingleOrDefault();

	/// <summary>
	/// Null items give null, and more than one pending invitation throws, so callers depend on
	/// there being at most one pending guardian.
	/// </summary>
	static UserInvitationPendingModel Pending(IEnumerable<ViewItem> items) =>
		items?.ToList().OfType<UserInvitationPendingModel>().SingleOrDefault();
}
