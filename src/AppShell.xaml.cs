/*
 * Builds the app's Shell: the constructor loads the XAML, binds the injected view model and then
 * registers one route for each page that navigation by route string can create. Each route name is
 * read from the Routes singleton and passed through RegisterRoute, which strips leading slashes
 * before handing it to Shell routing. Registration runs inside the constructor, so it happens
 * again on each construction.
 */
using LanvaNix.Common;

namespace LanvaNix;

public partial class AppShell : Shell
{
	public AppShell(AppShellViewModel viewModel)
	{
		InitializeComponent();
		BindingContext = viewModel;
		// RegisterRoutes is static and uses no instance state; it runs only after the view model
		// is bound.
		RegisterRoutes();
	}

	/// <summary>
	/// TrimStart removes every leading slash, so "//teams/add" registers as "teams/add" and "/chat"
	/// as "chat", while slashes inside the route stay.
	/// </summary>
	static void RegisterRoute(string route, Type pageType) => Routing.RegisterRoute(route.TrimStart('/'), pageType);

	static void RegisterRoutes()
	{
		// Every route name below comes from this one instance, so a route renamed in Routes is
		// picked up here with no change.
		var routes = Routes.Instance;

		// Sign in
		RegisterRoute(routes.LoginPasswordPageRoute, typeof(Features.LoginPasswordPage));
		RegisterRoute(routes.LoginMagicLinkPageRoute, typeof(Features.LoginMagicLinkPage));
		RegisterRoute(routes.CreateAccountPageRoute, typeof(Features.CreateAccountPage));

		// Teams
		RegisterRoute(routes.SearchTeamRoute, typeof(Features.TeamSearchPage));
		RegisterRoute(routes.AddTeamRoute, typeof(Features.AddTeamPage));
		RegisterRoute(routes.CreateOrEditTeamRoute, typeof(Features.CreateTeamPage));
		RegisterRoute(routes.TeamDetailsRoute, typeof(Features.TeamDetailsPage));

		// Schedule and events
		RegisterRoute(routes.ScheduleRoute, typeof(Features.SchedulesPage));
		RegisterRoute(routes.CalendarSubscriptionRoute, typeof(Features.CalendarSubscriptionPage));
		RegisterRoute(routes.EventDetailsRoute, typeof(Features.EventDetailsPage));
		RegisterRoute(routes.CreateOrEditEventRoute, typeof(Features.ManageEventPage));
		RegisterRoute(routes.CreateOrEditGameRoute, typeof(Features.Team.AddGame.ManageGamePage));
		RegisterRoute(routes.ScoreGameRoute, typeof(Features.Schedules.ScoreGamePage));
		RegisterRoute(routes.SendRsvpRemindRoute, typeof(Features.SendRsvpReminderPage));

		// Roster
		RegisterRoute(routes.TeamRosterRoute, typeof(Features.Roster.RosterPage));
		RegisterRoute(routes.CreateOrEditMemberRoute, typeof(Features.Roster.RosterMemberInputPage));
		RegisterRoute(routes.TeamRosterMemberDetailRoute, typeof(Features.Roster.RosterMemberDetailsPage));

		// Chat and messages
		RegisterRoute(routes.ChatRoute, typeof(Features.Chat.ChatPage));
		RegisterRoute(routes.TeamMessagesRoute, typeof(Features.TeamMessagesPage));
		RegisterRoute(routes.ViewTeamMessageRoute, typeof(Features.ViewTeamMessagePage));
		RegisterRoute(routes.ComposeOrReplyTeamMessageRoute, typeof(Features.ComposeTeamMessagePage));

		// Stats and news
		RegisterRoute(routes.TeamStatsRoute, typeof(Features.StatsPage));
		RegisterRoute(routes.TeamStandingRoute, typeof(Features.StandingsPage));
		RegisterRoute(routes.TeamNewsRoute, typeof(Features.TeamNewsPage));
		RegisterRoute(routes.TeamNewsArticleRoute, typeof(Features.TeamNewsArticlePage));

		// Galleries
		RegisterRoute(routes.TeamGalleriesRoute, typeof(Features.TeamGalleriesPage));
		RegisterRoute(routes.TeamGalleryRoute, typeof(Features.TeamGalleryPage));
		RegisterRoute(routes.ManageMediaRoute, typeof(Features.ManageMediaPage));
		RegisterRoute(routes.ViewMediaPageRoute, typeof(Features.ViewMediaPage));

		// Settings
		RegisterRoute(routes.Settings, typeof(Features.Settings.SettingsPage));
		RegisterRoute(routes.SettingsTeamNotifications, typeof(Features.Settings.TeamNotificationsPage));
		RegisterRoute(routes.DeveloperMode, typeof(Features.Settings.DeveloperMode.DeveloperModePage));

		// Guarded accounts
		RegisterRoute(routes.GuardedAccount, typeof(Features.Account.GuardedAccount.GuardedAccountPage));
		// EditGuardedProfile and EditGuardedProfileRoute both open the same EditProfilePage type,
		// so navigating by either name creates that page.
		RegisterRoute(routes.EditGuardedProfile, typeof(Features.EditProfilePage));
		RegisterRoute(routes.EditGuardedProfileRoute, typeof(Features.EditProfilePage));
		RegisterRoute(routes.AddGuardian, typeof(Features.AddAGuardianPage));
		RegisterRoute(routes.RemoveGuardian, typeof(Features.RemoveGuardianPage));

		// Common
		RegisterRoute(routes.Webview, typeof(Features.WebView.WebViewPage));
		// Pages outside the Features namespace register the same way; only the Type passed decides
		// which page Shell creates.
		RegisterRoute(routes.ColorPickerRoute, typeof(_Common.Cells.MauiColorPickerPage));
		RegisterRoute(routes.LocationSearchRoute, typeof(Features.Schedules.ManageEvents.LocationSearchPage));
		RegisterRoute(routes.LocationDetailsRoute, typeof(Features.Schedules.ManageEvents.LocationDetailsPage));

		// Lab
		RegisterRoute(routes.BlazorTest, typeof(_Lab.BlazorMain));
		RegisterRoute(routes.TestHomePage, typeof(Features.HomePage));
		RegisterRoute(routes.ComingSoonPage, typeof(Features.Test.ComingSoonPage));
	}
}
