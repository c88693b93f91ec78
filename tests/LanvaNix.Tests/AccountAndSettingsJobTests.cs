/*
 * Account, household, settings, sign-in extras and the test and lab pages (jobs A4, A6, M1–M4, N1–N3, Q1–Q3) driven
 * through the app's own pages and view models, with the app started as Program.Main starts it against the in-process
 * backend; each test checks what the user sees and what the backend (or the Firebase stand-in) holds.
 */
using System.Text.Json.Nodes;
using LanvaNix._Common.Cells;
using LanvaNix._Common.Cells.Models;
using LanvaNix.ApiServer;
using LanvaNix._Common.Utils;
using LanvaNix.Features;
using LanvaNix.Features.Account;
using LanvaNix.Features.Account.GuardedAccount;
using Microsoft.Maui.Platform;
using SkiaSharp;
using LanvaNix.Features.Settings;
using LanvaNix.Features.Settings.DeveloperMode;
using LanvaNix.Features.WebView;
using LanvaNix.Services.Notifications;
using LanvaNix.Services;
using LanvaNix.Services.Settings.Notifications;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using LanvaNix.Resources.Strings;
using LanvaNix.Services.Authentication;
using LanvaNix.Services.Firebase;
using LanvaNix.Tests.Support;

namespace LanvaNix.Tests;

/// <summary>
/// xUnit shares one ServerFixture instance across every test in this class, so backend rows made by
/// one test can still be there for the next. Tests therefore find their rows by the email or id
/// they created, or compare counts before and after, as A4 does.
/// </summary>
public class AccountAndSettingsJobTests : IClassFixture<ServerFixture>
{
	readonly ServerFixture server;

	public AccountAndSettingsJobTests(ServerFixture server) => this.server = server;


	/// <summary>
	/// This runs the first GenericViewItem whose Title equals the text, on the UI thread. First
	/// throws when no title matches, so a renamed resource string fails here rather than later.
	/// </summary>
	static Task TapAsync(AppHost app, IEnumerable<ViewItem> items, string title) =>
		app.OnUiAsync(() => items.OfType<GenericViewItem>().First(i => i.Title == title).Command.Execute(null));

	/// <summary>
	/// This reaches settings as a user would, through the account page's command rather than a
	/// route. It returns only once Items holds an entry, so callers can tap items at once; the ?.
	/// covers Items still being null while the page loads.
	/// </summary>
	async Task<SettingsViewModel> OpenSettingsAsync(AppHost app)
	{
		await app.GoToAsync("//home/account");
		var account = await app.ViewModelAsync<AccountPage, AccountViewModel>();
		await app.OnUiAsync(() => account.NavigateToSettingsCommand.Execute(null));
		var settings = await app.ViewModelAsync<SettingsPage, SettingsViewModel>();
		await app.WaitUntilAsync(() => settings.Items?.Count > 0, "the settings items");
		return settings;
	}

	// A device with no session: the account is typed on the login page and the password page opens.
	async Task<(AppHost App, LoginViewModel Login, string Email)> PasswordPageAsync()
	{
		// The account is made first, then the stored session is dropped before StartAsync. That
		// way the new app opens on the login page rather than signed in.
		var email = await Session.CreateAccountAsync(server);
		AppHost.ForgetSession();
		var app = await AppHost.StartAsync(server.Url);
		var login = await app.ViewModelAsync<LoginPage, LoginViewModel>();
		await app.WaitUntilAsync(() => login.EmailEC != null, "the email entry");
		// The email and the check run in one UI call, so the command reads the typed text.
		await app.OnUiAsync(() => { login.EmailEC.EntryCellText = email; login.CheckUsersEmailCommand.Execute(null); });
		await app.WaitForLocationAsync("//login/password");
		await app.WaitUntilAsync(() => login.PasswordEC != null, "the password entry");
		return (app, login, email);
	}

	[Fact]
	public async Task A4_a_magic_link_is_asked_for_from_the_password_page()
	{
		var (app, login, email) = await PasswordPageAsync();
		using var _ = app;
		// Single throws unless exactly one user has this email, which ties the magic link below to
		// this test's account.
		var userId = J.S(server.Store.Where("users", "email", email).Single(), "id");

		await app.OnUiAsync(() => login.MagicLinkClickedCommand.Execute(null));
		await app.WaitForLocationAsync("//login/password/magic_link");
		// Asking for the link must leave one magic_links row for this user with a non-empty token;
		// Single fails on none or on duplicates.
		Assert.NotEmpty(J.S(server.Store.Where("magic_links", "userId", userId).Single(), "token"));

		// ConsoleOfAsync captures what is written while the call runs. Opening the mail app is
		// seen only as its "[open] mailto:" line.
		var console = await AppHost.ConsoleOfAsync(() => app.OnUiAsync(() => login.OpenEmailAppCommand.ExecuteAsync(null)));
		Assert.Contains("[open] mailto:", console);

		// An email the backend doesn't know: the page says the link is sent, as for any email, and none is made.
		var links = server.Store.All("magic_links").Count();
		// Going back keeps the same LoginViewModel, so its email entry can be retyped for the
		// second request.
		await app.GoToAsync("..");
		await app.WaitForLocationAsync("//login/password");
		await app.OnUiAsync(() => { login.EmailEC.EntryCellText = "nobody@team.org"; login.MagicLinkClickedCommand.Execute(null); });
		await app.WaitForLocationAsync("//login/password/magic_link");
		Assert.Equal(links, server.Store.All("magic_links").Count());
		Assert.Empty(app.AlertsShown);
	}

	[Fact]
	public async Task A6_log_out_from_settings()
	{
		var (app, login, _) = await PasswordPageAsync();
		using var __ = app;
		await app.OnUiAsync(() => { login.PasswordEC.EntryCellText = Session.Password; login.TryLogInAsyncCommand.Execute(null); });
		await app.WaitForLocationAsync("//home/team");
		var settings = await OpenSettingsAsync(app);

		// The answer is set before the tap so that the confirmation the log-out item raises is
		// answered with LogOut.
		app.Answer(AppResources.LogOut);
		var console = await AppHost.ConsoleOfAsync(async () =>
		{
			await TapAsync(app, settings.Items, AppResources.LogOut);
			await app.WaitForPageAsync<LoginPage>();
			await app.IdleAsync();
		});

		// The login item shows its own page at once, not the password page the sign-in left it on.
		Assert.Equal("//login", await app.LocationAsync());
		Assert.DoesNotContain("//login/password", console);
		Assert.False(await app.Get<AuthenticationService>().IsAuthenticatedAsync());
		Assert.False(await app.Get<IFirebaseAuth>().IsAuthenticatedAsync());
		Assert.Null(app.Get<IPushTokenService>().LastToken);
	}

	[Fact]
	public async Task N1_settings_links_open_their_pages_and_the_theme_is_kept()
	{
		using var session = await Session.SignedInAsync(server);
		var app = session.App;
		var settings = await OpenSettingsAsync(app);

		await TapAsync(app, settings.Items, AppResources.HelpCenter);
		var web = await app.ViewModelAsync<WebViewPage, WebViewViewModel>();
		await app.WaitUntilAsync(() => web.WebViewItem != null, "the web page");
		Assert.Equal(AppResources.LoginNeedHelpUrl, web.WebViewItem.Url);
		Assert.Equal("//home/account/settings/webview", await app.LocationAsync());

		await app.GoToAsync("..");
		await app.WaitForPageAsync<SettingsPage>();
		// The only radio-button item is the theme toggle. wasDark lets the check work from either
		// start: Active true must give Light, and false must give Dark.
		var dark = settings.Items.OfType<GenericRadioButtonViewItem>().Single();
		var wasDark = dark.Active;
		await app.OnUiAsync(() => dark.Command.Execute(null));
		Assert.Equal(wasDark ? AppTheme.Light : AppTheme.Dark, await app.OnUiAsync(() => AppThemeUtil.GetCachedAppTheme()));

		// Each page is left with ".." so that the next item is tapped on the same
		// SettingsViewModel.
		await TapAsync(app, settings.Items, AppResources.TeamNotification);
		await app.WaitForPageAsync<TeamNotificationsPage>();
		await app.GoToAsync("..");
		await app.WaitForPageAsync<SettingsPage>();
		await TapAsync(app, settings.Items, AppResources.DeveloperMode);
		await app.WaitForPageAsync<DeveloperModePage>();
	}

	[Fact]
	public async Task N3_Q2_developer_mode_opens_the_test_home_page()
	{
		using var session = await Session.SignedInAsync(server);
		var app = session.App;
		var settings = await OpenSettingsAsync(app);
		await TapAsync(app, settings.Items, AppResources.DeveloperMode);
		var developer = await app.ViewModelAsync<DeveloperModePage, DeveloperModeViewModel>();
		// The developer page shows three items. The count is waited for so that the taps below
		// find their titles.
		await app.WaitUntilAsync(() => developer.DeveloperModeSettings.Count == 3, "the developer items");

		await TapAsync(app, developer.DeveloperModeSettings, AppResources.DeviceLogs);
		await app.WaitUntilAsync(() => app.AlertsShown.Any(a => a.Contains(AppResources.StillInDevelopment)), "the device logs alert");

		await TapAsync(app, developer.DeveloperModeSettings, "Test Home Page");
		var home = await app.ViewModelAsync<HomePage, HomeViewModel>();
		// The title is taken as the first child of the page's VerticalStackLayout. A change to
		// that layout makes these casts throw.
		var title = (Label)((VerticalStackLayout)(await app.WaitForPageAsync<HomePage>()).Content).Children[0];
		// SwitchCultureCommand flips the culture each run. The first run must give Spanish and the
		// second English, and the label must follow each time.
		await app.OnUiAsync(() => home.SwitchCultureCommand.Execute(null));
		Assert.Equal("es", AppResources.Culture.TwoLetterISOLanguageName);
		await app.WaitUntilAsync(() => title.Text == "Inicio", "the Spanish title");
		await app.OnUiAsync(() => home.SwitchCultureCommand.Execute(null));
		Assert.Equal("en", AppResources.Culture.TwoLetterISOLanguageName);
		await app.WaitUntilAsync(() => title.Text == "Home", "the English title");

		await app.OnUiAsync(() => home.ShowAndCopyFirebaseTokenCommand.ExecuteAsync(null));
		// The token is copied to the clipboard, so the test reads it back from there.
		Assert.StartsWith("Firebase", await Clipboard.Default.GetTextAsync());

		await app.OnUiAsync(() => home.LogOutCommand.ExecuteAsync(null));
		await app.WaitForLocationAsync("//login");
		Assert.False(await app.Get<AuthenticationService>().IsAuthenticatedAsync());
	}

	/// <summary>
	/// The header is the single AvatarNavigationModel among the account items. Its SubLabel is the
	/// signed-in user's name.
	/// </summary>
	[Fact]
	public async Task M1_my_account_shows_my_name_and_edit_opens_the_profile_page()
	{
		using var session = await Session.SignedInAsync(server);
		var app = session.App;
		await app.GoToAsync("//home/account");
		var account = await app.ViewModelAsync<AccountPage, AccountViewModel>();
		await app.WaitUntilAsync(() => account.AccountItems?.OfType<AvatarNavigationModel>().Any() == true, "the account items");

		var header = account.AccountItems.OfType<AvatarNavigationModel>().Single();
		Assert.Equal("Ana Lee", header.SubLabel);
		await app.OnUiAsync(() => header.EditCommand.Execute(null));
		var web = await app.ViewModelAsync<WebViewPage, WebViewViewModel>();
		await app.WaitUntilAsync(() => web.WebViewItem != null, "the profile web page");
		Assert.Equal(AppResources.EditProfile, web.WebViewItem.Title);
	}

	[Fact]
	public async Task N2_team_notification_toggles_are_kept_and_read_back_on_the_next_visit()
	{
		var session = await Session.CoachAsync(server);
		// lions holds the id of the second team this coach gets, so the page has two teams.
		var lions = await session.CoachAnotherTeamAsync("Bears U14");
		var settings = await OpenSettingsAsync(session.App);
		await TapAsync(session.App, settings.Items, AppResources.TeamNotification);
		var page = await session.App.ViewModelAsync<TeamNotificationsPage, TeamNotificationsViewModel>();
		await session.App.WaitUntilAsync(() => page.Items.Count == 2, "the two teams");
		// Only game events and media are turned off. Reminders are left alone, so the check below
		// can tell the three apart.
		await session.App.OnUiAsync(() => { var item = page.Items.OfType<TeamSettingItem>().Single(i => i.TeamId == lions); item.GameEventNotifications = false; item.MediaNotifications = false; });
		await session.App.GoToAsync("..");
		await session.App.WaitForPageAsync<SettingsPage>();
		var user = await session.App.Get<AuthenticationService>().GetAuthenticatedUserAsync();
		// The repository is opened with the same user Uuid and DeviceId the app uses, so it reads
		// what the page saved.
		var store = new TeamNotificationsRepository(user.Uuid, session.App.Get<DeviceInfoService>().DeviceId);
		// Saving happens after leaving the page, so the test polls. The first team must keep its
		// notifications on.
		await session.App.WaitUntilAsync(async () => !(await store.GetAsync(lions)).Notifications, "the kept settings");
		Assert.True((await store.GetAsync(session.TeamId)).Notifications);
		// session was not declared with using, so it is disposed here. That ends the first app
		// before a second starts against the same stored session.
		session.Dispose();

		using var app = await AppHost.StartAsync(server.Url);
		await app.WaitForLocationAsync("//home/team");
		settings = await OpenSettingsAsync(app);
		await TapAsync(app, settings.Items, AppResources.TeamNotification);
		page = await app.ViewModelAsync<TeamNotificationsPage, TeamNotificationsViewModel>();
		await app.WaitUntilAsync(() => page.Items.Count == 2, "the two teams again");
		var shown = page.Items.OfType<TeamSettingItem>().Single(i => i.TeamId == lions);
		// The second app must read back (game events off, reminders on, media off) for that team.
		Assert.Equal((false, true, false), (shown.GameEventNotifications, shown.GameEventReminders, shown.MediaNotifications));

		// Logged out and signed in again: each team once, read again for the new session.
		await app.GoToAsync("..");
		await app.WaitForPageAsync<SettingsPage>();
		app.Answer(AppResources.LogOut);
		await TapAsync(app, settings.Items, AppResources.LogOut);
		await app.WaitForLocationAsync("//login");
		await app.Get<AuthenticationService>().AuthenticateUserAsync(session.Email, Session.Password);
		await app.WaitForLocationAsync("//home/team");
		settings = await OpenSettingsAsync(app);
		await TapAsync(app, settings.Items, AppResources.TeamNotification);
		page = await app.ViewModelAsync<TeamNotificationsPage, TeamNotificationsViewModel>();
		// The wait asks for a lions item that is a new instance (i != shown), which shows the list
		// was rebuilt. After IdleAsync the count of 2 shows that no team was added twice.
		await app.WaitUntilAsync(() => page.Items.OfType<TeamSettingItem>().Any(i => i.TeamId == lions && i != shown), "the teams read again");
		await app.IdleAsync();
		Assert.Equal(2, page.Items.Count);
		shown = page.Items.OfType<TeamSettingItem>().Single(i => i.TeamId == lions);
		Assert.Equal((false, true, false), (shown.GameEventNotifications, shown.GameEventReminders, shown.MediaNotifications));
	}

	[Fact]
	public async Task Q3_the_lab_pages_open_and_the_colour_picker_returns_the_picked_colour()
	{
		using var session = await Session.SignedInAsync(server);
		var app = session.App;
		await app.GoToAsync("/test/home");
		var home = await app.ViewModelAsync<HomePage, HomeViewModel>();
		await app.OnUiAsync(() => home.GoToBlazorMainPageCommand.ExecuteAsync(null));
		await app.WaitForPageAsync<LanvaNix._Lab.BlazorMain>();

		await app.GoToAsync("/color_picker");
		var picker = await app.WaitForPageAsync<MauiColorPickerPage>();
		// The stub's picker starts Black, so setting Red is a change. Its bindable property then
		// raises PickedColorChanged; setting Black would raise nothing. After closing, the page
		// must hold Red.
		await app.OnUiAsync(() => { picker.FindByName<ColorPicker.Maui.ColorPicker>("ColorPicker").PickedColor = Colors.Red; picker.ClosePickerCommand.Execute(null); });
		await app.WaitForPageAsync<LanvaNix._Lab.BlazorMain>();
		Assert.Equal(Colors.Red, picker.SelectedColor);

		// The coming-soon page is reached by the route the app itself defines.
		await app.GoToAsync(LanvaNix.Common.Routes.Instance.ComingSoonPage);
		await app.WaitForPageAsync<LanvaNix.Features.Test.ComingSoonPage>();
	}

	// A dependant whose guardian is the signed-in user (an active persona_listenees link); its persona id.
	string Dependant(Session session)
	{
		// The persona gets one email and one phone number, which M4 then edits and removes.
		var persona = server.Store.Add("personas", new JsonObject
		{
			["type"] = "other", ["firstName"] = "Milo", ["lastName"] = "Lee",
			["emailAddresses"] = new JsonArray(new JsonObject { ["address"] = "milo@team.org", ["isPrimary"] = true }),
			["phoneNumbers"] = new JsonArray(new JsonObject { ["number"] = "5551234567" }),
		});
		var id = J.S(persona, "id");
		server.Store.Add("persona_listenees", new JsonObject
		{
			["personaId"] = persona["id"]!.DeepClone(), ["listeneeEmailAddress"] = session.Email, ["status"] = "active",
			["user"] = new JsonObject { ["id"] = J.Num(session.UserId), ["firstLastName"] = "Ana Lee" },
		});
		return id;
	}

	static string Photo()
	{
		// A Guid name in N format keeps each call's file distinct.
		var path = Path.Combine(Path.GetTempPath(), $"avatar-{Guid.NewGuid():N}.jpg");
		using var bitmap = new SKBitmap(64, 48);
		using var data = bitmap.Encode(SKEncodedImageFormat.Jpeg, 90);
		File.WriteAllBytes(path, data.ToArray());
		return path;
	}

	async Task<AccountViewModel> AccountWithDependantAsync(AppHost app)
	{
		await app.GoToAsync("//home/account");
		var account = await app.ViewModelAsync<AccountPage, AccountViewModel>();
		// This waits for the household member's cell, which appears only after the account page
		// has read the listenee link.
		await app.WaitUntilAsync(() => Dependant(account) != null, "the household member");
		return account;
	}

	/// <summary>
	/// This gives null while items are null or no member cell exists. SingleOrDefault throws if two
	/// members show, so each test adds one.
	/// </summary>
	static PersonaAvatarPrimarySecondaryStackedActionCellModel Dependant(AccountViewModel account) =>
		account.AccountItems?.OfType<PersonaAvatarPrimarySecondaryStackedActionCellModel>().SingleOrDefault();

	async Task<GuardedAccountViewModel> GuardedAccountAsync(AppHost app, AccountViewModel account)
	{
		await app.OnUiAsync(() => Dependant(account).OnCellClickCommand.Execute(null));
		var guarded = await app.ViewModelAsync<GuardedAccountPage, GuardedAccountViewModel>();
		await app.WaitUntilAsync(() => guarded.GuardedAccountItems?.Count > 0, "the household member's page");
		return guarded;
	}

	[Fact]
	public async Task M1_my_account_shows_my_household()
	{
		using var session = await Session.SignedInAsync(server);
		Dependant(session);
		var account = await AccountWithDependantAsync(session.App);

		Assert.Equal("Milo Lee", Dependant(account).PrimaryText);
	}

	[Fact]
	public async Task M2_my_photo_and_a_household_members_photo_are_changed()
	{
		using var session = await Session.SignedInAsync(server);
		var app = session.App;
		var dependantId = Dependant(session);
		var account = await AccountWithDependantAsync(app);

		// The file is queued before the sheet is answered with ChooseFromLibrary, so the pick that
		// follows returns it.
		DevicePicks.EnqueueFile(Photo());
		app.Answer(AppResources.ChooseFromLibrary);
		await app.OnUiAsync(() => account.AccountItems.OfType<AvatarNavigationModel>().Single().Avatar.UpdateAvatarCommand.Execute(null));
		// The user's own persona is the one of type "self" among the personas with this userId.
		var mine = server.Store.Where("personas", "userId", session.UserId).Single(p => J.Eq(p, "type", "self"));
		await app.WaitUntilAsync(() => J.Get(mine, "profileImages") is JsonArray { Count: 1 }, "my image in the backend");
		var url = J.S((JsonObject)J.Get(mine, "profileImages")[0], "url");
		// The header is looked up again on every poll, since the account items may be replaced
		// when the new image URL arrives.
		await app.WaitUntilAsync(() => account.AccountItems?.OfType<AvatarNavigationModel>().SingleOrDefault()?.Avatar.ImageUrl == url, "my photo shown");

		var guarded = await GuardedAccountAsync(app, account);
		DevicePicks.EnqueueFile(Photo());
		app.Answer(AppResources.ChooseFromLibrary);
		await app.OnUiAsync(() => guarded.GuardedAccountItems.OfType<AvatarNavigationModel>().Single().Avatar.UpdateAvatarCommand.Execute(null));
		var dependant = server.Store.Find("personas", dependantId);
		await app.WaitUntilAsync(() => J.Get(dependant, "profileImages") is JsonArray { Count: 1 }, "the member's image in the backend");
		var photo = guarded.GuardedAccountItems.OfType<AvatarNavigationModel>().Single().Avatar.ImageUrl;
		Assert.NotNull(photo);

		// The camera again, cancelled: the member's photo stays.
		var sheets = app.AlertsShown.Count;
		app.Answer(AppResources.Cancel);
		await app.OnUiAsync(() => guarded.GuardedAccountItems.OfType<AvatarNavigationModel>().Single().Avatar.UpdateAvatarCommand.Execute(null));
		// Done means the sheet was shown (AlertsShown grew) and the page is no longer busy. Only
		// then can the unchanged URL be checked.
		await app.WaitUntilAsync(() => app.AlertsShown.Count > sheets && !guarded.IsBusy, "the cancelled pick");
		Assert.Equal(photo, guarded.GuardedAccountItems.OfType<AvatarNavigationModel>().Single().Avatar.ImageUrl);
	}

	[Fact]
	public async Task M3_a_household_members_page_leads_to_adding_a_guardian_and_editing()
	{
		using var session = await Session.SignedInAsync(server);
		var app = session.App;
		Dependant(session);
		var guarded = await GuardedAccountAsync(app, await AccountWithDependantAsync(app));

		Assert.Equal("Milo Lee", guarded.GuardedAccountItems.OfType<AvatarNavigationModel>().Single().SubLabel);
		// The Guardian action shows a sheet, answered here with AddGuardian, which leads to the
		// add-a-guardian page.
		app.Answer(AppResources.AddGuardian);
		await app.OnUiAsync(() => guarded.TabBarItems.ActionItems.First(i => i.ActionItemTitle == AppResources.Guardian).ActionItemCommand.Execute(null));
		await app.WaitForPageAsync<AddAGuardianPage>();
		await app.GoToAsync("..");
		await app.WaitForPageAsync<GuardedAccountPage>();
		await app.OnUiAsync(() => guarded.TabBarItems.ActionItems.First(i => i.ActionItemTitle == AppResources.Edit).ActionItemCommand.Execute(null));
		await app.WaitForPageAsync<EditProfilePage>();
	}

	[Fact]
	public async Task M4_a_household_members_profile_is_edited()
	{
		using var session = await Session.SignedInAsync(server);
		var app = session.App;
		var dependantId = Dependant(session);
		var guarded = await GuardedAccountAsync(app, await AccountWithDependantAsync(app));
		await app.OnUiAsync(() => guarded.TabBarItems.ActionItems.First(i => i.ActionItemTitle == AppResources.Edit).ActionItemCommand.Execute(null));
		var edit = await app.ViewModelAsync<EditProfilePage, EditProfileViewModel>();
		// The rows are waited for so that the edits below find their email and phone items.
		await app.WaitUntilAsync(() => edit.EmailCollectionViewItems.Count == 2 && edit.PhoneNumberCollectionViewItems.Count == 2, "the profile rows");

		await app.OnUiAsync(() =>
		{
			edit.FirstNameViewItem.Value = "Mila";
			edit.GenderViewItem.Command.Execute(null);
			// The gender is picked by running the bottom sheet's selection command with the
			// "Female" item.
			edit.BottomSheetItemSelectedCommand.Execute(edit.GenericCollectionViewItems.First(g => g.DisplayName == "Female"));
			edit.EmailCollectionViewItems.Last().Value = "mila@team.org";
			edit.EmailCollectionViewItems.Last().Command.Execute(null);
		});
		// OK is set ahead of the phone row's command, for the prompt that removal raises.
		app.Answer(AppResources.OK);
		await app.OnUiAsync(() => edit.PhoneNumberCollectionViewItems.First().Command.Execute(null));
		await app.WaitUntilAsync(() => edit.PhoneNumberCollectionViewItems.Count == 1, "the phone row removed");
		await app.OnUiAsync(() => edit.SaveTeamCommand.Execute(null));

		await app.WaitForPageAsync<GuardedAccountPage>();
		var dependant = server.Store.Find("personas", dependantId);
		await app.WaitUntilAsync(() => J.S(dependant, "firstName") == "Mila", "the profile saved");
		Assert.Equal("Female", J.S(dependant, "gender"));
		// The edited email is kept alongside the original, giving two addresses, and the removed
		// phone leaves the list empty.
		Assert.Equal(2, ((JsonArray)J.Get(dependant, "emailAddresses")).Count);
		Assert.Empty((JsonArray)J.Get(dependant, "phoneNumbers"));
		// The member's page must show the new first name once it reloads after the save.
		await app.WaitUntilAsync(() => guarded.GuardedAccountItems?.OfType<AvatarNavigationModel>().SingleOrDefault()?.SubLabel == "Mila Lee", "the guarded page following");
	}
}
