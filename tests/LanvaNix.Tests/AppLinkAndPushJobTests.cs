/*
 * App links, push, analytics and ads (O1-O5, O7, P1, P2), each started where iOS starts it: the app delegate's OpenUrl and
 * ContinueUserActivity for links, the notification centre's delegate for a push, the launch for push registration, ads and
 * tracking; with the app started as Program.Main starts it against the in-process backend.
 */
using AppTrackingTransparency;
using Firebase.CloudMessaging;
using Foundation;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using UIKit;
using UserNotifications;
using LanvaNix.Features.Account;
using LanvaNix.Features.Chat;
using LanvaNix.Features.WebView;
using LanvaNix.Features;
using LanvaNix.Services.Ads;
using LanvaNix.Services.AppLinks;
using LanvaNix.Services.Auth.Models;
using LanvaNix.Services.Authentication;
using LanvaNix.Services.Chat;
using LanvaNix.Services.Firebase;
using LanvaNix.Services.Models;
using LanvaNix.Services.Notifications;
using LanvaNix.Services;
using LanvaNix.Tests.Support;
using LanvaNix._Common.Cells.Models;
using ServerJson = LanvaNix.ApiServer.J;

namespace LanvaNix.Tests;

public class AppLinkAndPushJobTests : IClassFixture<ServerFixture>
{
	/// <summary>
	/// The fixture xUnit passes in; its Url starts each app and its Store is read to find the
	/// tokens and records the backend wrote.
	/// </summary>
	readonly ServerFixture server;

	/// <summary>
	/// IClassFixture gives every test in this class the same ServerFixture instance, so all of them
	/// run against one backend and its store.
	/// </summary>
	public AppLinkAndPushJobTests(ServerFixture server) => this.server = server;

	/// <summary>
	/// The host that web app links are built on; the last step of O1 expects OpenUrl to return
	/// false for a link on any other host.
	/// </summary>
	const string Site = "https://app.lanvanix.example";

	// iOS handing the app a link that was opened on the device.
	static Task<bool> OpenUrlAsync(AppHost app, string url) => app.OnUiAsync(() =>
		UIApplication.SharedApplication.Delegate.OpenUrl(UIApplication.SharedApplication, new NSUrl(url), new NSDictionary()));

	// Waits until the page shown is a TPage whose view model holds what the link named.
	static async Task<TViewModel> ShownAsync<TPage, TViewModel>(AppHost app, Func<TViewModel, bool> names) where TPage : Page
	{
		// The predicate below assigns vm on each poll it gets that far, so once the wait ends vm
		// holds the view model that last passed the names check.
		var vm = default(TViewModel);
		// Because of &&, BindingContext is read only when the current page is a TPage, and it is
		// read on the UI thread through OnUiAsync.
		await app.WaitUntilAsync(async () => await app.CurrentPageAsync() is TPage page
			&& names(vm = await app.OnUiAsync(() => (TViewModel)page.BindingContext)), $"{typeof(TPage).Name} with the linked item");
		return vm;
	}

	static async Task<(string Event, string Game)> EventAndGameAsync(AppHost app, string teamId)
	{
		// The start is two days ahead of today's UTC date at 18:00; if today is the 10th, the
		// practice runs on the 12th from 18:00 to 19:00 and the game from 18:00 to 20:00.
		var start = DateTime.UtcNow.Date.AddDays(2).AddHours(18);
		var calendar = app.Get<SECalendarRefitProviderServices>();
		// The practice is a single scheduled event of type "event", with its times given in UTC.
		var practice = await calendar.CreateSingleEventAsync(teamId, new SingleEventRequest
		{
			Title = "Practice", Type = "event", Status = "scheduled", StartDateTime = start, EndDateTime = start.AddHours(1), InitialStartDateTime = start, LocalTimezone = "UTC"
		});
		// The game has this team as the home team, an empty id for the other side, and the team as
		// its only principal.
		var game = await calendar.CreateGameAsync(teamId, new GameRequest
		{
			Type = "game", Status = "scheduled", StartDateTime = start, EndDateTime = start.AddHours(2), InitialStartDateTime = start, LocalTimezone = "UTC",
			GameDetails = new GameDetailRequest { Team1 = new TeamScoreRequest { Id = teamId, IsHomeTeam = true }, Team2 = new TeamScoreRequest { Id = "", IsHomeTeam = false }, Status = "scheduled" },
			Principals = [new Principal { id = teamId, Type = "team" }]
		});
		// The team's chat channel, as the chat backend (Firebase) holds it.
		await new FirebaseDatabase("channel-metadata").CreateAsync(teamId, new FirebaseChatChannel { Id = teamId, ChannelName = "Tigers U12" });
		// The event id comes first and the game id second, the order that callers deconstruct.
		return (practice.Id, game.Id);
	}

	[Fact]
	public async Task O1_each_app_link_opens_what_it_names()
	{
		// A signed-in coach session that has a team; using disposes it when the test ends.
		using var session = await Session.CoachAsync(server);
		var (app, teamId) = (session.App, session.TeamId);
		var (eventId, gameId) = await EventAndGameAsync(app, teamId);

		// Each link is awaited to its location before the next one opens, so the links are handled
		// one at a time, starting from the schedule tab.
		Assert.True(await OpenUrlAsync(app, $"{Site}/user-schedule"));
		await app.WaitForLocationAsync("//home/schedules");
		Assert.True(await OpenUrlAsync(app, $"{Site}/"));
		await app.WaitForLocationAsync("//home/team");
		Assert.True(await OpenUrlAsync(app, $"{Site}/account"));
		await app.WaitForLocationAsync("//home/account");

		// Id-bearing links open pages in the app; each is checked through the page's view model
		// rather than a route.
		Assert.True(await OpenUrlAsync(app, $"{Site}/team/{teamId}"));
		await ShownAsync<TeamDetailsPage, TeamDetailsViewModel>(app, vm => vm.Team?.Id == teamId);
		// The chat link uses the app's custom scheme instead of Site, with the team id used as the
		// channel id too.
		Assert.True(await OpenUrlAsync(app, $"lanvanix://team/{teamId}/chats/{teamId}"));
		await ShownAsync<ChatPage, ChatPageViewModel>(app, vm => vm.Channel?.Value?.ChannelId == teamId);
		Assert.True(await OpenUrlAsync(app, $"{Site}/team/{teamId}/events/{eventId}"));
		await ShownAsync<EventDetailsPage, EventDetailsViewModel>(app, vm => vm.Event?.Id == eventId);
		// The game link uses the plural "teams" path with "schedule/games", yet it is expected to
		// open the same EventDetailsPage as an event link.
		Assert.True(await OpenUrlAsync(app, $"{Site}/teams/{teamId}/schedule/games/{gameId}"));
		await ShownAsync<EventDetailsPage, EventDetailsViewModel>(app, vm => vm.Event?.Id == gameId);
		Assert.True(await OpenUrlAsync(app, $"{Site}/report-problem"));
		// The report-problem link opens a WebViewPage, and the item it loads points to a fixed
		// help address rather than to Site.
		Assert.Equal("https://example.org/help/report-a-problem", (await ShownAsync<WebViewPage, WebViewViewModel>(app, vm => vm.WebViewItem != null)).WebViewItem.Url);

		// A host other than Site is refused, so OpenUrl returns false.
		Assert.False(await OpenUrlAsync(app, "https://elsewhere.example/team/1"));
	}

	[Fact]
	public async Task O1_O5_a_link_or_a_push_that_comes_while_signed_out_opens_on_home_after_sign_in()
	{
		using var session = await Session.CoachAsync(server);
		var (app, teamId) = (session.App, session.TeamId);
		var (eventId, gameId) = await EventAndGameAsync(app, teamId);
		// A short link made for the team's details URI; the app later receives it as a
		// web-browsing user activity instead of through OpenUrl.
		var shortLink = await AppLinkBuilder.CreateAppLink(AppLinkBuilder.GetTeamDetailsUri(teamId));
		// Signed out, the item comes and waits on the login page; the user signs in there (email, then password).
		async Task HeldUntilSignInAsync(Func<Task> comes)
		{
			// Holds on to the entry cells that exist before sign-out, so the waits below can tell
			// when the login view model has swapped in new ones.
			var login = app.Get<LoginViewModel>();
			var (email, password) = (login.EmailEC, login.PasswordEC);
			await app.Get<AuthenticationService>().LogOutAsync();
			// The wait needs the login route and also an email cell different from the one
			// captured, so the test does not type into cells that are about to be replaced.
			await app.WaitUntilAsync(async () => await app.LocationAsync() == "//login" && login.EmailEC != email, "the login page");
			await comes();
			await app.IdleAsync();
			// After the app goes idle it must still be on the login page, which shows that the
			// link or push was held, not acted on.
			Assert.Equal("//login", await app.LocationAsync());
			await app.OnUiAsync(() => { login.EmailEC.EntryCellText = session.Email; login.CheckUsersEmailCommand.Execute(null); });
			// Entering the email leads to the password step; the test waits for that route and for
			// a new password cell.
			await app.WaitUntilAsync(async () => await app.LocationAsync() == "//login/password" && login.PasswordEC != password, "the password page");
			// No wait follows the log-in command; each caller waits for the held item's page
			// instead.
			await app.OnUiAsync(() => { login.PasswordEC.EntryCellText = Session.Password; login.TryLogInAsyncCommand.Execute(null); });
		}

		var activity = new NSUserActivity(NSUserActivityType.BrowsingWeb) { WebPageUrl = new NSUrl(shortLink.AbsoluteUri) };
		// ContinueUserActivity must return true on the first, signed-out delivery, even though the
		// page opens only after sign-in.
		await HeldUntilSignInAsync(async () => Assert.True(await app.OnUiAsync(() => UIApplication.SharedApplication.Delegate.ContinueUserActivity(UIApplication.SharedApplication, activity, null))));
		await ShownAsync<TeamDetailsPage, TeamDetailsViewModel>(app, vm => vm.Team?.Id == teamId);
		// The held item opens on the home stack under the team tab.
		Assert.Equal("//home/team/team_details", await app.LocationAsync());

		await HeldUntilSignInAsync(() => OpenUrlAsync(app, $"{Site}/team/{teamId}/events/{eventId}"));
		await ShownAsync<EventDetailsPage, EventDetailsViewModel>(app, vm => vm.Event?.Id == eventId);
		Assert.Equal("//home/team/event_details", await app.LocationAsync());

		await HeldUntilSignInAsync(() => TapPushAsync(app, teamId, "games_update", gameId));
		await ShownAsync<EventDetailsPage, EventDetailsViewModel>(app, vm => vm.Event?.Id == gameId);
		Assert.Equal("//home/team/event_details", await app.LocationAsync());

		// A held event link, then a sign-in from a magic link for the account.
		await app.Get<AuthenticationService>().LogOutAsync();
		await app.WaitForLocationAsync("//login");
		await OpenUrlAsync(app, $"{Site}/team/{teamId}/events/{eventId}");
		await app.Get<AuthenticationService>().RequestMagicLinkAsync(session.Email);
		// The token comes from the single magic_links record for this user in the store; Single
		// throws if there is none or more than one.
		Assert.True(await OpenUrlAsync(app, $"{Site}/magic_links/{ServerJson.S(server.Store.Where("magic_links", "userId", session.UserId).Single(), "token")}"));
		await ShownAsync<EventDetailsPage, EventDetailsViewModel>(app, vm => vm.Event?.Id == eventId);
		// Going idle and then checking the route again proves that nothing navigates away from the
		// held event once sign-in finishes.
		await app.IdleAsync();
		Assert.Equal("//home/team/event_details", await app.LocationAsync());

		// ... and a sign-in from a new account's activation link.
		await app.Get<AuthenticationService>().LogOutAsync();
		await app.WaitForLocationAsync("//login");
		await OpenUrlAsync(app, $"{Site}/team/{teamId}/events/{gameId}");
		// "N" formats the Guid as 32 hex digits with no hyphens, so every run creates an account
		// with an email not used before.
		var email = $"{Guid.NewGuid():N}@team.org";
		await app.Get<AuthenticationService>().CreateAccountAsync(new CreateUserAccountRequest { User = new() { Email = email, Password = Session.Password, FirstName = "Bo", LastName = "Ray", DateOfBirth = "1990/01/01" } });
		var user = ServerJson.S(server.Store.Where("users", "email", email).Single(), "id");
		// The activation link uses the custom scheme and carries the token the backend stored for
		// the new user.
		Assert.True(await OpenUrlAsync(app, $"lanvanix://account/activate/{ServerJson.S(server.Store.Where("activations", "userId", user).Single(), "token")}"));
		await ShownAsync<EventDetailsPage, EventDetailsViewModel>(app, vm => vm.Event?.Id == gameId);
		await app.IdleAsync();
		Assert.Equal("//home/team/event_details", await app.LocationAsync());
	}

	// A device on which nobody is signed in, the app started and showing the login page.
	static async Task<AppHost> SignedOutAsync(ServerFixture server)
	{
		// The stored session is cleared before launch, so the app finds no user and has to show
		// the login page.
		AppHost.ForgetSession();
		var app = await AppHost.StartAsync(server.Url);
		await app.WaitForLocationAsync("//login");
		return app;
	}


	[Fact]
	public async Task O2_a_magic_link_signs_the_user_in_and_a_refused_one_logs_them_out()
	{
		var email = await Session.CreateAccountAsync(server);
		using var app = await SignedOutAsync(server);
		await app.Get<AuthenticationService>().RequestMagicLinkAsync(email);
		var user = server.Store.Where("users", "email", email).Single();
		// The magic link's token is looked up by the user's id, which is read from the users
		// record.
		var token = ServerJson.S(server.Store.Where("magic_links", "userId", ServerJson.S(user, "id")).Single(), "token");

		Assert.True(await OpenUrlAsync(app, $"{Site}/magic_links/{token}"));

		await app.WaitForLocationAsync("//home/team");
		// The route is checked again once the app is idle, so a late redirect away from home would
		// make the test fail.
		await app.IdleAsync();
		Assert.Equal("//home/team", await app.LocationAsync());
		Assert.Equal(email, (await app.Get<AuthenticationService>().GetAuthenticatedUserAsync(false))?.Email);

		// The same link again, now refused while the user is signed in: logged out as Log Out does.
		var record = new PushDeviceMetadataRepository(ServerJson.S(user, "uuid"), app.Get<DeviceInfoService>().DeviceId);
		// Waiting for a token to be written first means the null check further down shows that the
		// refusal cleared it, not that it was never set.
		await app.WaitUntilAsync(async () => (await record.GetAsync("deviceMetaData"))?.Token != null, "the device record");
		// Using the same token a second time is refused; OpenUrl still returns true because the
		// link was handled.
		Assert.True(await OpenUrlAsync(app, $"{Site}/magic_links/{token}"));
		await app.WaitForLocationAsync("//login");
		await app.IdleAsync();
		Assert.Null((await record.GetAsync("deviceMetaData")).Token);
		Assert.False(await app.Get<AuthenticationService>().IsAuthenticatedAsync());
	}

	[Fact]
	public async Task O3_an_activation_link_activates_the_new_account_and_signs_it_in()
	{
		using var app = await SignedOutAsync(server);
		var email = $"{Guid.NewGuid():N}@team.org";
		Assert.True(await app.Get<AuthenticationService>().CreateAccountAsync(new CreateUserAccountRequest
		{
			User = new() { Email = email, Password = Session.Password, FirstName = "Ana", LastName = "Lee", DateOfBirth = "1990/01/01" }
		}));
		var user = server.Store.Where("users", "email", email).Single();
		var token = ServerJson.S(server.Store.Where("activations", "userId", ServerJson.S(user, "id")).Single(), "token");

		Assert.True(await OpenUrlAsync(app, $"lanvanix://account/activate/{token}"));

		await app.WaitForLocationAsync("//home/team");
		await app.IdleAsync();
		Assert.Equal("//home/team", await app.LocationAsync());
		Assert.True(ServerJson.Flag(ServerJson.S(user, "emailValidated")));
		Assert.True(await app.Get<AuthenticationService>().IsAuthenticatedAsync());
	}

	[Fact]
	public async Task O4_the_device_registers_for_push_at_launch_and_sign_in_and_sign_out_clears_its_token()
	{
		Session session = null;
		// Console output is captured only while the sign-in runs; session is assigned inside the
		// lambda and disposed by the using below.
		var console = await AppHost.ConsoleOfAsync(async () => session = await Session.SignedInAsync(server));
		using var _ = session;
		var app = session.App;
		var uuid = ServerJson.S(server.Store.Find("users", session.UserId), "uuid");
		var record = new PushDeviceMetadataRepository(uuid, app.Get<DeviceInfoService>().DeviceId);

		PushDeviceMetadata device = null;
		await app.WaitUntilAsync(async () => (device = await record.GetAsync("deviceMetaData"))?.Token != null, "the device record");
		// The tuple compares the FCM token, the platform and the app version in one assertion.
		Assert.Equal((Messaging.SharedInstance.FcmToken, "ios", AppInfo.VersionString), (device.Token, device.Platform, device.Version));
		Assert.Equal(device.Token, app.Get<IPushTokenService>().LastToken.Token);
		// Registration also subscribes the device to the "main" topic.
		Assert.Contains("main", Messaging.SharedInstance.SubscribedTopics);
		// The launch resets the badge to zero and writes that reset to the console.
		Assert.Contains("[badge] 0", console);

		// A launch that finds Firebase's user kept from before has no custom-token sign-in to wait for.
		using (var relaunched = new FirebaseAuthImpl())
		{
			// A second instance is started as a relaunch would start it, while Firebase's
			// signed-in user is still kept.
			relaunched.Initialize();
			// The task returned is already complete, so a relaunch does not block waiting for a
			// custom-token sign-in.
			Assert.True(relaunched.WaitUntilAuthenticated().IsCompletedSuccessfully);
		}

		await app.Get<AuthenticationService>().LogOutAsync();
		await app.WaitForLocationAsync("//login");
		// Signing out clears the token on the device record and the token service's LastToken.
		Assert.Null((await record.GetAsync("deviceMetaData")).Token);
		Assert.Null(app.Get<IPushTokenService>().LastToken);
	}

	// A push arriving while the app runs (the delegate chooses how it is presented), then the user tapping it.
	static Task<UNNotificationPresentationOptions> TapPushAsync(AppHost app, string teamId, string type, string resourceId = null, string channelId = null)
	{
		// Entries whose value is null are dropped, so resource_id and channel_id go into the
		// payload only when a caller passes them.
		var data = new Dictionary<string, string> { ["msg_type"] = type, ["title"] = "Tigers U12", ["team_id"] = teamId, ["resource_id"] = resourceId, ["channel_id"] = channelId }
			.Where(d => d.Value != null).ToArray();
		var content = new UNMutableNotificationContent
		{
			Title = "Tigers U12",
			UserInfo = NSDictionary.FromObjectsAndKeys(data.Select(d => (object)d.Value).ToArray(), data.Select(d => (object)d.Key).ToArray()),
		};
		return app.OnUiAsync(() =>
		{
			var center = UNUserNotificationCenter.Current;
			// A null trigger asks the notification centre to deliver the request at once.
			center.AddNotificationRequest(UNNotificationRequest.FromIdentifier(Guid.NewGuid().ToString(), content, null), null);
			UNNotification shown = null;
			// The last delivered notification is taken to be the one just added.
			center.GetDeliveredNotifications(delivered => shown = delivered.Last());
			var presented = UNNotificationPresentationOptions.None;
			// The app's delegate chooses how a push arriving in the foreground is presented; the
			// callback records its choice.
			center.Delegate.WillPresentNotification(center, shown, options => presented = options);
			// Opening the delivered notification stands for the user's tap, which is what sends
			// the app to the named page.
			center.Open(shown);
			return presented;
		});
	}

	[Fact]
	public async Task O5_a_tapped_push_opens_what_it_names()
	{
		using var session = await Session.CoachAsync(server);
		var (app, teamId) = (session.App, session.TeamId);
		var (eventId, gameId) = await EventAndGameAsync(app, teamId);
		Task<UNNotificationPresentationOptions> Tap(string type, string resourceId = null, string channelId = null) =>
			TapPushAsync(app, teamId, type, resourceId, channelId);
		// Local helpers wait for the page each push type should open, matching on the event, team
		// or channel id.
		Task Event(string id) => ShownAsync<EventDetailsPage, EventDetailsViewModel>(app, vm => vm.Event?.Id == id);
		Task Team() => ShownAsync<TeamDetailsPage, TeamDetailsViewModel>(app, vm => vm.Team?.Id == teamId);
		Task Chat() => ShownAsync<ChatPage, ChatPageViewModel>(app, vm => vm.Channel?.Value?.ChannelId == teamId);

		var presented = await Tap("event_create", eventId);
		// A foreground push is shown as a banner, added to the list and played with sound, without
		// a badge.
		Assert.Equal(UNNotificationPresentationOptions.Banner | UNNotificationPresentationOptions.List | UNNotificationPresentationOptions.Sound, presented);
		await Event(eventId);
		// News, photo and video pushes open the team details; the resource ids they carry ("5",
		// "6", "8") are not records created by this test.
		await Tap("news_create", "5");
		await Team();
		await Tap("games_update", gameId);
		await Event(gameId);
		await Tap("photos_create", "6");
		await Team();
		await Tap("event_attendee_remind", eventId);
		await Event(eventId);
		// A message push opens the chat through its channel id; its resource id plays no part in
		// the check.
		await Tap("messages_create", "7", channelId: teamId);
		await Chat();
		await Tap("event_update", eventId);
		await Event(eventId);
		await Tap("videos_create", "8");
		await Team();
		// A channel-added push carries only a channel id and still opens the team's chat.
		await Tap("channel_added", channelId: teamId);
		await Chat();
		// A push with no resource or channel id falls back to the team details.
		await Tap("user_favorite_team_create");
		await Team();
	}

	[Fact]
	public async Task O7_each_page_that_loads_logs_its_screen_view_and_a_non_fatal_goes_to_crashlytics()
	{
		Session session = null;
		// The sign-in capture should include screen views for both Login and Team List.
		var signIn = await AppHost.ConsoleOfAsync(async () => session = await Session.SignedInAsync(server));
		using var _ = session;
		var app = session.App;
		var home = await app.ViewModelAsync<TeamListPage, TeamListViewModel>();

		// Each step gets its own console capture, so every assertion below ties a log line to the
		// step that produced it.
		var account = await AppHost.ConsoleOfAsync(async () =>
		{
			await app.OnUiAsync(() => home.NavigateToUserProfileCommand.Execute(null));
			await app.WaitForPageAsync<AccountPage>();
			await app.IdleAsync();
		});
		// A stale magic link: the sign-in is refused and reported.
		var refused = await AppHost.ConsoleOfAsync(async () =>
		{
			// "stale" is not a token the backend knows, so the sign-in is refused, the user ends
			// up on the login page and the error is reported.
			Assert.True(await OpenUrlAsync(app, $"{Site}/magic_links/stale"));
			await app.WaitForLocationAsync("//login");
		});

		Assert.Contains("[analytics] screen_view: screen_name=Login", signIn);
		Assert.Contains("[analytics] screen_view: screen_name=Team List", signIn);
		Assert.Contains("[analytics] screen_view: screen_name=Account", account);
		Assert.Contains("[crashlytics] System.UnauthorizedAccessException: ", refused);
	}

	[Fact]
	public async Task P1_home_and_event_details_add_their_banner_ad_cell()
	{
		using var session = await Session.CoachAsync(server);
		var (app, teamId) = (session.App, session.TeamId);
		var (eventId, _) = await EventAndGameAsync(app, teamId);
		var home = await app.ViewModelAsync<TeamListPage, TeamListViewModel>();
		// ReloadPage runs on the UI thread; the home items are then rebuilt.
		await app.OnUiAsync(() => home.ReloadPage());

		await app.WaitUntilAsync(() => home.Items?.OfType<TeamHomeItem>().Any() == true, "the team on home");
		// Once the team row is present, the last home item has to be the ad cell; Assert.IsType
		// fails if it is anything else, and its unit id must be the banner unit.
		Assert.Equal(AdsManager.Instance.BannerUnitId, Assert.IsType<AdViewItem>(home.Items.Last()).UnitId);

		await OpenUrlAsync(app, $"{Site}/team/{teamId}/events/{eventId}");
		var details = await ShownAsync<EventDetailsPage, EventDetailsViewModel>(app, vm => vm.Event?.Id == eventId);
		// On event details the ad cell may sit anywhere among the items.
		await app.WaitUntilAsync(() => details.Items?.OfType<AdViewItem>().Any() == true, "the ad cell in the event's details");
	}

	[Fact]
	public async Task P2_the_launch_asks_for_tracking_consent_and_goes_on_when_it_is_denied()
	{
		using var app = await SignedOutAsync(server);

		// Tracking consent has been asked and denied at launch, and the app still reaches the
		// login page.
		Assert.Equal(ATTrackingManagerAuthorizationStatus.Denied, ATTrackingManager.TrackingAuthorizationStatus);
		Assert.Equal("//login", await app.LocationAsync());
	}
}
