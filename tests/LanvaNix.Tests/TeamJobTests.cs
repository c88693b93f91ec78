/*
 * Teams and the team hub (B1–B5, C1–C5), with the app started as Program.Main starts it against the in-process backend:
 * the user acts through the pages' view models (the commands their XAML binds) and each test checks what the user sees
 * (bound values, the Shell location, the console's share line) and what the backend holds.
 */
using System.Text.Json.Nodes;
using LanvaNix._Common.Cells.Models;
using LanvaNix.Common;
using LanvaNix.Features;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.Authentication;
using LanvaNix.Services.Models;
using LanvaNix.Tests.Support;
using Microsoft.Maui.Platform;
using UIKit;
using ServerJson = LanvaNix.ApiServer.J;

namespace LanvaNix.Tests;

/// <summary>
/// Each test gets its own signed-in Session (a fresh account, and for a coach a team it created)
/// against the one backend the class shares through ServerFixture. Where the app has no way to make
/// a record, the test writes it straight into the backend's Store. It then drives the pages by
/// executing their view models' commands on the UI thread through Run, and polls with
/// WaitUntilAsync for bound values, the Shell location or backend records. HomeAsync,
/// OpenFromHomeAsync and SearchAsync chain into the usual path: home, then a card or a search
/// result, then the team's hub. Alert answers queued with Answer are taken in order by the next
/// alerts the app shows, so each is queued before the command that raises them. The store outlives
/// each test, so checks filter by the session's user, its team's id or a name only that test
/// creates.
/// </summary>
public class TeamJobTests : IClassFixture<ServerFixture>
{
	/// <summary>
	/// The class fixture; its backend comes from a static Lazy, so every test here, and every other
	/// class using it, talks to the same server and store.
	/// </summary>
	readonly ServerFixture server;

	public TeamJobTests(ServerFixture server) => this.server = server;

	/// <summary>
	/// The returned task completes once Execute returns, not when an async command's work is done,
	/// so callers wait for the command's effects afterwards.
	/// </summary>
	static Task Run(AppHost app, System.Windows.Input.ICommand command, object parameter = null) => app.OnUiAsync(() => command.Execute(parameter));

	/// <summary>
	/// The absolute route puts the Shell back on the home tab. ViewModelAsync waits until the shown
	/// page is a TeamListPage before it reads the BindingContext, so the view model returned
	/// belongs to that page.
	/// </summary>
	async Task<TeamListViewModel> HomeAsync(AppHost app)
	{
		await app.GoToAsync("//home/team");
		return await app.ViewModelAsync<TeamListPage, TeamListViewModel>();
	}

	// The backend's sports list (the boss service's), as the create page offers it.
	void Sports()
	{
		// Adds a sport only when no record with its sportKey exists yet, so repeated calls on the
		// shared store still leave one record per key.
		foreach (var (key, name) in new[] { ("soccer", "Soccer"), ("hockey", "Hockey") })
			if (!server.Store.Where("sports", "sportKey", key).Any())
				server.Store.Add("sports", new JsonObject { ["key"] = key, ["sportKey"] = key, ["name"] = name });
	}

	/// <summary>
	/// Single throws unless the backend holds exactly one persona for the session's user.
	/// </summary>
	string PersonaOf(Session session) => ServerJson.S(server.Store.Where("personas", "userId", session.UserId).Single(), "id");

	/// <summary>
	/// Items also holds other rows, such as the LoadMoreViewItem that B1 waits for, so only team
	/// cards are kept; a null Items gives an empty list, so polls can count before the list has
	/// loaded.
	/// </summary>
	static IEnumerable<TeamHomeItem> Cards(TeamListViewModel list) => list.Items?.OfType<TeamHomeItem>() ?? [];

	// A team of an organization (the kind the team search finds), held by the backend as its own records are.
	JsonObject OrgTeam(string name, string displayStatus = "Public")
	{
		var team = server.Store.Add("teams", new JsonObject { ["name"] = name, ["originatorSystem"] = "Ngin", ["originatorType"] = "team_instance", ["displayStatus"] = displayStatus });
		// The id exists only after Add, so originatorId and the single roster are set to it
		// afterwards, on the returned record, which the test treats as the stored one.
		var id = ServerJson.S(team, "id");
		(team["originatorId"], team["rosters"]) = (id, new JsonArray(new JsonObject { ["id"] = id }));
		return team;
	}

	/// <summary>
	/// Captures the console while act runs, waiting up to the default timeout for a "[share]" line,
	/// and returns the text from its first occurrence. If the marker never appears, IndexOf gives
	/// -1, the slice throws and the test fails.
	/// </summary>
	static async Task<string> SharedAsync(AppHost app, Func<Task> act)
	{
		var text = await AppHost.ConsoleOfAsync(act, "[share]");
		return text[text.IndexOf("[share]")..].Trim();
	}

	/// <summary>
	/// A card is tapped with itself as the command parameter. The hub counts as ready only when the
	/// name matches, Items and TabBarItems are set and it is not busy, because callers read tiles
	/// and tab actions right away. Single throws if two cards carry the same name.
	/// </summary>
	async Task<TeamDetailsViewModel> OpenFromHomeAsync(AppHost app, TeamListViewModel home, string teamName)
	{
		await app.WaitUntilAsync(() => Cards(home).Any(c => c.TeamName == teamName), $"{teamName} on home");
		await Run(app, Cards(home).Single(c => c.TeamName == teamName).ShowTeamDetailsCommand, Cards(home).Single(c => c.TeamName == teamName));
		var details = await app.ViewModelAsync<TeamDetailsPage, TeamDetailsViewModel>();
		await app.WaitUntilAsync(() => details.TeamName == teamName && details.Items != null && details.TabBarItems != null && !details.IsBusy, "the team's hub");
		return details;
	}

	/// <summary>
	/// Sets the Text of the page's named search bar on the UI thread, as typing does, so the page's
	/// own handling starts the search. Later calls on the same page return the same view model,
	/// which B2 keeps using.
	/// </summary>
	async Task<TeamSearchViewModel> SearchAsync(AppHost app, string text)
	{
		var page = await app.WaitForPageAsync<TeamSearchPage>();
		await app.OnUiAsync(() => page.FindByName<SearchBar>("searchBar").Text = text);
		return await app.OnUiAsync(() => (TeamSearchViewModel)page.BindingContext);
	}

	/// <summary>
	/// Eleven teams make one more than the first page holds: the first load shows 10 cards ending
	/// in a LoadMoreViewItem, and TryLoadMoreItems fetches the last one.
	/// </summary>
	[Fact]
	public async Task B1_my_teams_show_on_home_and_more_load_as_the_list_scrolls()
	{
		using var session = await Session.SignedInAsync(server);
		var app = session.App;
		var teams = app.Get<TeamService>();
		// The 00 format pads the number, so the names sort as strings in numeric order (Team 09
		// before Team 10), which the Order() check at the end relies on.
		for (var i = 1; i <= 11; i++)
			await teams.CreateTeamAsync(new CreateTeamRequest { Name = $"Team {i:00}", AddFavorites = true, Status = "active" });

		var home = await HomeAsync(app);
		// Reloads so the list reads teams created after home may already have loaded.
		await app.OnUiAsync(() => home.ReloadPage());
		await app.WaitUntilAsync(() => home.Items?.LastOrDefault() is LoadMoreViewItem, "a first page of teams");
		Assert.Equal(10, Cards(home).Count());
		await app.OnUiAsync(home.TryLoadMoreItems);

		await app.WaitUntilAsync(() => Cards(home).Count() == 11 && home.Items.Last() is not LoadMoreViewItem, "the rest of the teams");
		// The order the backend returns is not checked, only that all eleven names arrive once
		// each.
		Assert.Equal(Enumerable.Range(1, 11).Select(i => $"Team {i:00}"), Cards(home).Select(c => c.TeamName).Order());
	}

	[Fact]
	public async Task B2_a_search_of_three_letters_or_the_exact_name_lists_the_team_and_opens_it()
	{
		// The organization team exists before sign-in; the one the user makes in the app is
		// created afterwards.
		OrgTeam("Falcons Blue U14");
		using var session = await Session.SignedInAsync(server);
		var app = session.App;
		await app.Get<TeamService>().CreateTeamAsync(new CreateTeamRequest { Name = "Falcons Red", Status = "active" });
		await Run(app, (await HomeAsync(app)).NavigateToSearchTeamCommand);

		// Two letters: once the search stops running, Items is still null.
		var search = await SearchAsync(app, "Fa");
		await app.WaitUntilAsync(() => !search.IsPerformingSearch, "the short search");
		Assert.Null(search.Items);
		// A three-letter prefix and the full name each list the team, on the same page and view
		// model.
		foreach (var text in new[] { "Fal", "Falcons Blue U14" })
		{
			await SearchAsync(app, text);
			await app.WaitUntilAsync(() => search.Items?.OfType<TeamSearchItem>().Any(i => i.Team.Name == "Falcons Blue U14") == true, $"a result for {text}");
		}
		// The search lists organization teams only (originator systems Ngin, StatNgin): not a team made in the app.
		Assert.DoesNotContain(search.Items.OfType<TeamSearchItem>(), i => i.Team.Name == "Falcons Red");
		// Single: at this point the organization team is the only result.
		var result = search.Items.OfType<TeamSearchItem>().Single();
		await Run(app, result.ShowTeamDetailCommand, result);

		var details = await app.ViewModelAsync<TeamDetailsPage, TeamDetailsViewModel>();
		await app.WaitUntilAsync(() => details.TeamName == "Falcons Blue U14", "the team's details");
		// The details page is pushed on top of the search page, so the location ends with both
		// routes.
		Assert.EndsWith("/search_team/team_details", await app.LocationAsync());
	}

	[Fact]
	public async Task B3_the_add_team_cards_lead_to_search_create_and_help()
	{
		using var session = await Session.SignedInAsync(server);
		var app = session.App;
		await Run(app, (await HomeAsync(app)).NavigateToAddTeamCommand);
		var add = await app.ViewModelAsync<AddTeamPage, AddTeamViewModel>();
		var cards = add.Items.OfType<AddTeamCardViewItem>().ToList();

		// First card to search, second to create, and the help item's link to the web view; going
		// back after each leaves the add-team page ready for the next pair.
		foreach (var (command, route) in new[] { (cards[0].ButtonCommand, "search_team"), (cards[1].ButtonCommand, "create_edit_team"), (add.Items.OfType<AddTeamHelpItem>().Single().HyperLinkCommand, "webview") })
		{
			await Run(app, command);
			await app.WaitForLocationAsync($"//home/team/add_team/{route}");
			await app.OnUiAsync(() => LanvaNix._Common.Utils.Navigation.NavigateBack());
			await app.WaitForLocationAsync("//home/team/add_team");
		}
	}

	[Fact]
	public async Task B4_a_new_user_creates_a_team_and_reaches_its_details_as_its_coach()
	{
		// Run before the create page loads, so its sports list includes soccer.
		Sports();
		using var session = await Session.SignedInAsync(server);
		var app = session.App;
		var home = await HomeAsync(app);

		await Run(app, home.NavigateToAddTeamCommand);
		var add = await app.ViewModelAsync<AddTeamPage, AddTeamViewModel>();
		await Run(app, add.Items.OfType<AddTeamCardViewItem>().ElementAt(1).ButtonCommand);
		var create = await app.ViewModelAsync<CreateTeamPage, CreateTeamViewModel>();
		await app.WaitUntilAsync(() => create.SportsCollectionViewItems?.Count > 0 && !create.IsBusy, "the sports");
		// Queued before the color picker runs, so the picker hands back this blue; the backend
		// later holds it as #AARRGGBB.
		DevicePicks.EnqueueColor(UIColor.FromRGB(0, 0, 255));
		// All input runs in one UI-thread pass; SelectLocationCommand comes last because it leaves
		// the page.
		await app.OnUiAsync(() =>
		{
			create.TeamNameViewItem.Value = "Lions U10";
			create.SportItemSelectedCommand.Execute(create.SportsCollectionViewItems.Single(s => s.Key == "soccer"));
			create.AgeGroupItemSelectedCommand.Execute(create.AgeGroupsCollectionViewItems.First());
			create.ColorPickerViewItem.Action(create.ColorPickerViewItem);
			create.SelectLocationCommand.Execute(null);
		});
		await app.WaitForPageAsync<LanvaNix.Features.Schedules.ManageEvents.LocationSearchPage>();
		// The venue comes back as the location page (G1) sends it.
		await app.OnUiAsync(() => LanvaNix._Common.Utils.Navigation.NavigateBack(ManageEventQueryProperty.Create(venue: new Venue { Name = "North Field" })));
		await app.WaitForPageAsync<CreateTeamPage>();
		// A save with every required field filled creates the team and adds the creator to its
		// roster.
		await Run(app, create.SaveTeamCommand);

		var details = await app.ViewModelAsync<TeamDetailsPage, TeamDetailsViewModel>();
		// Read right after the details page appears: it sits directly under home/team, not under
		// add_team.
		Assert.Equal("//home/team/team_details", await app.LocationAsync());
		await app.WaitUntilAsync(() => details.TeamName == "Lions U10" && details.TabBarItems != null, "the team's details");
		var team = Assert.Single(server.Store.Where("teams", "name", "Lions U10"));
		Assert.Equal(("soccer", "#FF0000FF"), (ServerJson.S(team, "sport"), ServerJson.S(team, "primaryColor")));
		// The creator is the new team's only roster entry.
		var me = Assert.Single(server.Store.Where("roster_personas", "rosterId", ServerJson.S(team, "id")));
		Assert.Equal((PersonaOf(session), "staff"), (ServerJson.S(me, "personaId"), ServerJson.S(me, "rosterRole")));
		// The creator's rights are known: the hub offers editing, the logo camera and the tile that schedules games and events;
		// home offers + Event.
		Assert.True(details.IsTeamCreator && details.AvatarImage.ShowUpdateAvatarCameraIcon);
		Assert.Contains(details.Items.OfType<EmptyTeamDetailOption>(), t => t.ActionText == AppResources.ScheduleGamesandEvents);
		// The home view model from before the create flow is still the live one, so its cards pick
		// up the new team.
		await app.WaitUntilAsync(() => Cards(home).Any(c => c.TeamName == "Lions U10" && c.IsAddEventBtnVisible), "the team on home with its + Event");
	}

	[Fact]
	public async Task Saving_an_empty_create_form_marks_each_required_field_and_creates_nothing()
	{
		using var session = await Session.SignedInAsync(server);
		var app = session.App;
		// Reaches the form directly by its route instead of through the add-team cards.
		await app.GoToAsync(Routes.Instance.CreateOrEditTeamRoute);
		var create = await app.ViewModelAsync<CreateTeamPage, CreateTeamViewModel>();
		await app.WaitUntilAsync(() => create.SportsCollectionViewItems != null && !create.IsBusy, "the form");

		await Run(app, create.SaveTeamCommand);
		await app.IdleAsync();

		// Each of the four required fields shows its error, and the page stays put.
		Assert.True(create.TeamNameViewItem.ShowMessageError && create.SportsViewItem.ShowMessageError && create.AgeGroupViewItem.ShowMessageError && create.ChooseLocationViewItem.ShowMessageError);
		Assert.EndsWith("create_edit_team", await app.LocationAsync());
		// No role assignment exists for the user, so the save reached the backend with nothing.
		Assert.Empty(server.Store.Where("role_assignments", "userId", session.UserId));
	}

	[Fact]
	public async Task B5_sharing_a_team_from_home_hands_its_short_link_to_the_share_sheet()
	{
		// CoachAsync leaves exactly one team, so Single below finds its card.
		using var session = await Session.CoachAsync(server);
		var app = session.App;
		var home = await HomeAsync(app);
		await app.OnUiAsync(() => home.ReloadPage());
		await app.WaitUntilAsync(() => Cards(home).Any(), "the team on home");
		// Picked from the action sheet that the more-options command opens.
		app.Answer(AppResources.ShareTeam);

		var shared = await SharedAsync(app, () => Run(app, Cards(home).Single().ShowMoreOptionCommand, Cards(home).Single()));

		Assert.StartsWith($"[share] {AppResources.ShareTeam}: https://links.example/", shared);
	}

	[Fact]
	public async Task C1_the_hub_shows_the_teams_tiles_and_each_opens_its_page()
	{
		using var session = await Session.CoachAsync(server);
		var app = session.App;
		// Schedule is seeded, yet with no event it becomes an empty-schedule row instead of a
		// tile; Photos is expected back as Gallery.
		foreach (var name in new[] { "Schedule", "Roster", "Chat", "Messages", "Standings", "Stats", "Photos", "News" })
			server.Store.Add("menu_items", new JsonObject { ["teamId"] = session.TeamId, ["displayName"] = name });
		var home = await HomeAsync(app);
		await app.OnUiAsync(() => home.ReloadPage());
		var hub = await OpenFromHomeAsync(app, home, "Tigers U12");
		// Hub rows hold tiles inside groups of three or two, or on their own; this flattens them
		// in display order.
		var tiles = hub.Items.SelectMany(i => i switch { Group3TeamDetailOption g => g.Items, Group2TeamDetailOption g => g.Items, TeamDetailOptionItem t => [t], _ => [] }).ToList();
		var emptySchedule = Assert.Single(hub.Items.OfType<EmptyTeamDetailOption>());

		Assert.Equal(["Roster", "Chat", "Messages", "Standings", "Stats", "Gallery", "News"], tiles.Select(t => t.Title));
		// The chat tile opens the team's chat through its app link (job H2).
		var pages = new[] { "team_roster", "team_messages", "team_standings", "team_stats", "team_galleries", "team_news" };
		// Chat is skipped, and Zip pairs the six other tiles, in order, with the pages they should
		// open.
		foreach (var (tile, page) in tiles.Where(t => t.Type != MenuItemsEnum.Chat).Zip(pages))
		{
			await Run(app, tile.OptionCommand);
			await app.WaitUntilAsync(async () => (await app.LocationAsync()).EndsWith(page), $"the {page} page");
			await app.OnUiAsync(() => LanvaNix._Common.Utils.Navigation.NavigateBack());
			await app.WaitForLocationAsync("//home/team/team_details");
		}
		// Answers the choice that the empty-schedule row's action asks for.
		app.Answer(AppResources.AddEvent);
		await app.OnUiAsync(() => emptySchedule.Action(emptySchedule));
		await app.WaitUntilAsync(async () => (await app.LocationAsync()).EndsWith("create_edit_event"), "the create event page");

		// A team with nobody on its roster yet offers to add players and staff.
		await app.Get<TeamService>().CreateTeamAsync(new CreateTeamRequest { Name = "Tigers B", AddFavorites = true, Status = "active" });
		await app.Get<AuthenticationService>().RefreshUserPermissionAsync();
		await app.GoToAsync("//home/team");
		await app.OnUiAsync(() => home.ReloadPage());
		hub = await OpenFromHomeAsync(app, home, "Tigers B");
		var emptyRoster = hub.Items.OfType<EmptyTeamDetailOption>().Single(t => t.ActionText == AppResources.AddPlayersandStaff);
		// Chooses to add a player from the empty-roster row's options.
		app.Answer(AppResources.Player);
		await app.OnUiAsync(() => emptyRoster.Action(emptyRoster));
		await app.WaitUntilAsync(async () => (await app.LocationAsync()).EndsWith("create_edit_member"), "the add member page");
	}

	[Fact]
	public async Task C1_a_team_whose_only_event_is_tomorrow_shows_its_schedule_tile()
	{
		using var session = await Session.CoachAsync(server);
		var app = session.App;
		// Only Schedule is seeded, so the hub's single tile must be it.
		server.Store.Add("menu_items", new JsonObject { ["teamId"] = session.TeamId, ["displayName"] = "Schedule" });
		// A day ahead, so the event is upcoming whenever the test runs.
		var start = DateTime.UtcNow.AddDays(1);
		await app.Get<SECalendarRefitProviderServices>().CreateSingleEventAsync(session.TeamId, new SingleEventRequest
		{
			Title = "Evening Practice", Type = "event", Status = "scheduled", StartDateTime = start, EndDateTime = start.AddHours(1), InitialStartDateTime = start, LocalTimezone = "UTC",
		});
		var home = await HomeAsync(app);
		await app.OnUiAsync(() => home.ReloadPage());

		var hub = await OpenFromHomeAsync(app, home, "Tigers U12");

		Assert.Equal("Evening Practice", hub.Items.OfType<LanvaNix.Features.Schedules.Model.BaseCalendarEventItem>().Single().Event.Title);
		Assert.Empty(hub.Items.OfType<EmptyTeamDetailOption>());
		Assert.Equal("Schedule", hub.Items.OfType<TeamDetailOptionItem>().Single().Title);
	}

	[Fact]
	public async Task C2_a_fan_follows_and_unfollows_a_team_from_its_hub_and_removes_it_from_home()
	{
		var team = OrgTeam("Hawks Green");
		var teamId = ServerJson.S(team, "id");
		using var session = await Session.SignedInAsync(server);
		var app = session.App;
		var home = await HomeAsync(app);
		// Reads the backend on each call, so polls see a follow or unfollow once the app has saved
		// it.
		bool Following() => server.Store.Where("favorites", "userId", session.UserId).Any(f => ServerJson.S(f, "teamId") == teamId);
		await Run(app, home.NavigateToSearchTeamCommand);
		var search = await SearchAsync(app, "Hawks Green");
		await app.WaitUntilAsync(() => search.Items?.Count == 1, "the search result");
		await Run(app, ((TeamSearchItem)search.Items[0]).ShowTeamDetailCommand, search.Items[0]);
		var hub = await app.ViewModelAsync<TeamDetailsPage, TeamDetailsViewModel>();
		await app.WaitUntilAsync(() => hub.TeamName == "Hawks Green" && hub.TabBarItems != null && !hub.IsBusy, "the team's hub");

		// A fan gets no creator rights: no logo camera and no empty rows offering setup.
		Assert.False(hub.IsTeamCreator || hub.AvatarImage.ShowUpdateAvatarCameraIcon || hub.Items.OfType<EmptyTeamDetailOption>().Any());
		await Run(app, hub.UpdateTeamFavoriteStatusCommand);
		await app.WaitUntilAsync(() => hub.IsFavoriteTeam && Following(), "the team followed");
		await app.WaitUntilAsync(() => Cards(home).Any(c => c.TeamName == "Hawks Green"), "the team on home");
		// Confirms the removal that unfollowing from the hub asks for.
		app.Answer(AppResources.Remove);
		await Run(app, hub.UpdateTeamFavoriteStatusCommand);
		await app.WaitUntilAsync(() => !hub.IsFavoriteTeam && !Following() && !Cards(home).Any(), "the team unfollowed");

		await Run(app, hub.UpdateTeamFavoriteStatusCommand);
		await app.WaitUntilAsync(() => Following() && Cards(home).Any(), "the team followed again");
		// Two alerts in turn from the home card: the action sheet's remove option, then its
		// confirmation.
		app.Answer(AppResources.RemoveTeam);
		app.Answer(AppResources.Remove);
		await Run(app, Cards(home).Single().ShowMoreOptionCommand, Cards(home).Single());
		await app.WaitUntilAsync(() => !Following() && !Cards(home).Any() && home.ShowEmptyListView, "the team removed from home");
	}

	[Fact]
	public async Task C3_an_admin_changes_the_team_logo_to_a_picked_image()
	{
		using var session = await Session.CoachAsync(server);
		var app = session.App;
		var home = await HomeAsync(app);
		await app.OnUiAsync(() => home.ReloadPage());
		var hub = await OpenFromHomeAsync(app, home, "Tigers U12");
		// A unique temporary file, so the later byte comparison concerns only this test's upload.
		var image = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid():N}.png");
		await File.WriteAllBytesAsync(image, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg=="));
		// The next file pick returns this path; the next alert answer chooses the library.
		DevicePicks.EnqueueFile(image);
		app.Answer(AppResources.ChooseFromLibrary);

		Assert.True(hub.AvatarImage.ShowUpdateAvatarCameraIcon);
		await Run(app, hub.AvatarImage.UpdateAvatarCommand);

		await app.WaitUntilAsync(() => server.Store.Find("teams", session.TeamId)["logo"] != null, "the new logo in the backend");
		// Right after the pick, the hub shows the local file path.
		Assert.Equal(image, hub.AvatarImage.ImageUrl);
		// Read back from the backend (home reloaded), the team's logo is the uploaded file where it is served.
		await app.OnUiAsync(() => home.ReloadPage());
		// After a reload, the card's image URL points at the backend's files route, and its bytes
		// must match those written.
		await app.WaitUntilAsync(() => Cards(home).SingleOrDefault()?.ImageUrl?.StartsWith($"{server.Url}/files/") == true, "the logo read back on home");
		using var http = new HttpClient();
		Assert.Equal(await File.ReadAllBytesAsync(image), await http.GetByteArrayAsync(Cards(home).Single().ImageUrl));
	}

	[Fact]
	public async Task C4_the_creator_renames_the_team_then_deletes_it()
	{
		// Gives the form a sport named Soccer to show for the team's soccer key.
		Sports();
		using var session = await Session.CoachAsync(server);
		var app = session.App;
		var team = server.Store.Find("teams", session.TeamId);
		// What the create page saved for this team (B4): its sport, age group and location.
		team["sport"] = "soccer";
		// Age group and location are stored as key-value pairs in extendedAttributes.
		team["extendedAttributes"] = new JsonArray(new JsonObject { ["key"] = "age_group", ["value"] = "12_years_and_under" }, new JsonObject { ["key"] = "location_name", ["value"] = "North Field" });
		var home = await HomeAsync(app);
		await app.OnUiAsync(() => home.ReloadPage());
		// Waits for the edited sport on home, showing that the reload read the changed record.
		await app.WaitUntilAsync(() => Cards(home).Any(c => c.Team.Sport == "soccer"), "the team as saved on home");
		var hub = await OpenFromHomeAsync(app, home, "Tigers U12");
		// The edit action comes from the hub's tab bar, kept so it can be run again after the
		// save.
		var edit = hub.TabBarItems.ActionItems.Single(i => i.ActionItemTitle == AppResources.Edit);

		await Run(app, edit.ActionItemCommand);
		var form = await app.ViewModelAsync<CreateTeamPage, CreateTeamViewModel>();
		await app.WaitUntilAsync(() => form.IsEditingTeam && form.SportsViewItem.Value == "Soccer" && !form.IsBusy, "the team's values in the form");
		await app.OnUiAsync(() => form.TeamNameViewItem.Value = "Tigers U13");
		await Run(app, form.SaveTeamCommand);
		await app.WaitForLocationAsync("//home/team/team_details");
		// The save changed the backend's team by id and returned to the hub.
		Assert.Equal("Tigers U13", ServerJson.S(server.Store.Find("teams", session.TeamId), "name"));
		await app.WaitUntilAsync(() => Cards(home).Single().TeamName == "Tigers U13", "the new name on home");
		await app.WaitUntilAsync(() => hub.TeamName == "Tigers U13" && !hub.IsBusy, "the new name on the hub");

		// The hub's team, handed back by the save, still has its location for the form.
		await Run(app, edit.ActionItemCommand);
		form = await app.ViewModelAsync<CreateTeamPage, CreateTeamViewModel>();
		await app.WaitUntilAsync(() => form.DeleteTeamViewItem.IsVisible && !form.IsBusy, "the delete item");
		Assert.Equal(("Tigers U13", "North Field"), (form.TeamNameViewItem.Value, form.LocationName));
		// Confirms the delete prompt that the delete item raises.
		app.Answer(AppResources.Delete);
		await app.OnUiAsync(() => form.DeleteTeamViewItem.Action(form.DeleteTeamViewItem));

		await app.WaitForLocationAsync("//home/team");
		// After the delete, Find no longer returns the team.
		Assert.Null(server.Store.Find("teams", session.TeamId));
		await app.WaitUntilAsync(() => !Cards(home).Any() && home.ShowEmptyListView, "the team gone from home");
	}

	[Fact]
	public async Task C5_asking_to_join_a_private_team_shares_the_request()
	{
		OrgTeam("Owls Private", "Private");
		using var session = await Session.SignedInAsync(server);
		var app = session.App;
		await Run(app, (await HomeAsync(app)).NavigateToSearchTeamCommand);
		var search = await SearchAsync(app, "Owls Private");
		await app.WaitUntilAsync(() => search.Items?.Count == 1, "the search result");
		await Run(app, ((TeamSearchItem)search.Items[0]).ShowTeamDetailCommand, search.Items[0]);
		var hub = await app.ViewModelAsync<TeamDetailsPage, TeamDetailsViewModel>();
		await app.WaitUntilAsync(() => hub.TeamName == "Owls Private" && !hub.IsBusy, "the team's hub");
		// The search found a team whose displayStatus is Private.
		Assert.True(hub.IsTeamPrivate);

		var shared = await SharedAsync(app, () => Run(app, hub.RequestTeamAccessCommand));

		Assert.Contains("Team Name: Owls Private", shared);
		// The name comes from CreateAccountAsync's default first and last names.
		Assert.Contains($"My Name: Ana Lee", shared);
		Assert.Contains($"My Email Address: {session.Email}", shared);
	}
}
