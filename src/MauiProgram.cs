/*
 * Builds the MAUI application and its dependency-injection container. CreateMauiApp first chains
 * the framework and plugin setup and the font registrations. It then fills the container through
 * the Register helpers and applies custom handlers before calling Build. The cache step runs first
 * because Akavache must be started before its BlobCache instances are read.
 * InitializePlatformServices is a separate entry point that resolves Firebase auth and the
 * authentication service through Services.Locator. The handler code refers to UIKit types
 * directly, so this file builds against the iOS platform.
 */
using CommunityToolkit.Maui;
using Plugin.MauiMTAdmob;
using Sharpnado.Tabs;

namespace LanvaNix;

public static class MauiProgram
{
	/// <summary>
	/// Returns the built app; every registration below must happen before Build, because the
	/// container cannot be changed after it is built.
	/// </summary>
	public static MauiApp CreateMauiApp()
	{
		var builder = MauiApp.CreateBuilder();
		builder
			.UseMauiApp<App>()
			.UseMauiCommunityToolkit()
			.UseMauiMaps()
			.UseMauiMTAdmob()
			.UseSharpnadoTabs(loggerEnable: false)
			.ConfigureFonts(fonts =>
			{
				// The second argument is the alias that FontFamily values in XAML or styles use,
				// so renaming an alias breaks every place that refers to it.
				fonts.AddFont("Roboto-Regular.ttf", "Roboto");
				fonts.AddFont("LanvaNix.ttf", "LanvaNix");
			});

		// Registers the services that BlazorWebView needs, which the _Lab.BlazorMain page
		// registered below depends on.
		builder.Services.AddMauiBlazorWebView();

		// Cache providers go first. Akavache must be started before BlobCache.Secure or
		// BlobCache.LocalMachine is read.
		RegisterCacheProviders(builder.Services);
		RegisterRefitServices(builder.Services);
		RegisterServices(builder.Services);
		RegisterViewModels(builder.Services);
		RegisterPages(builder.Services);
		RegisterCustomHandler(builder);
		ConfigureLifecycleEvents(builder);

		return builder.Build();
	}

	public static void InitializePlatformServices()
	{
		// Firebase auth is initialized before the authentication state is restored, so the restore
		// runs against an initialized Firebase auth object. Both types must be registered in
		// RegisterServices for the lookups to return them.
		var firebaseAuth = Services.Locator.GetService<Services.Firebase.IFirebaseAuth>();
		firebaseAuth.Initialize();

		// Looked up by the AuthenticationService type, which RegisterServices maps to
		// FirebaseAuthService. Changing that mapping changes which implementation restores the
		// session.
		var authenticationService = Services.Locator.GetService<Services.Authentication.AuthenticationService>();
		authenticationService.RestoreAuthenticationState();
	}

	static void ConfigureLifecycleEvents(MauiAppBuilder builder)
	{
		builder.ConfigureLifecycleEvents(lifecycle =>
		{
		});
	}

	static void RegisterCacheProviders(IServiceCollection services)
	{
		// Akavache uses this application name to place its cache storage. Changing it points the
		// app at a different store, so data cached under the old name is no longer read.
		Akavache.Registrations.Start("LanvaNix");
		// The generic AddSingleton overload infers the service type from the static type of the
		// property, so consumers must ask for that type (the secure cache type here, the plain
		// blob cache for LocalMachine, IPreferences for Preferences.Default).
		services.AddSingleton(Akavache.BlobCache.Secure);
		services.AddSingleton(Akavache.BlobCache.LocalMachine);
		services.AddSingleton(Microsoft.Maui.Storage.Preferences.Default);
	}

	static void RegisterRefitServices(IServiceCollection services)
	{
		// One ApiSetup instance supplies every Refit client below, so all of them are created
		// together here at startup.
		var api = new Services.ApiSetup();

		// Each client is registered under the declared type of its ApiSetup property, as one
		// shared instance.
		services.AddSingleton(api.OAuthRefitService);
		services.AddSingleton(api.OAuthUserRefitService);
		services.AddSingleton(api.SETeamsRefitService);
		services.AddSingleton(api.SEBossRefitService);
		services.AddSingleton(api.SERosterRefitService);
		// The explicit Type plus object cast registers the instance under
		// ISEUserPersonaRefitService, whatever the declared type of the ApiSetup property is.
		// Consumers must therefore request the interface.
		services.AddSingleton(typeof(Services.ISEUserPersonaRefitService), (object)api.SEUserPersonaRefitService);
		services.AddSingleton(api.SECalendarRefitService);
		services.AddSingleton(api.SELocationRefitService);
		services.AddSingleton(api.GoogleRefitService);

		// Providers
		services.AddSingleton<Services.Auth.OAuthRefitProviderService>();
		// The provider services are built by the container, so their constructor dependencies must
		// be registered somewhere in this class, such as the Refit clients above.
		services.AddSingleton<Services.SEUserPersonaRefitProviderService>();
		services.AddSingleton<Services.SETeamsRefitProviderService>();
		services.AddSingleton<Services.SEBossRefitProviderService>();
		services.AddSingleton<Services.SERosterRefitProviderService>();
		services.AddSingleton<Services.SECalendarRefitProviderServices>();
		services.AddSingleton<Services.SELocationRefitProviderServices>();
		services.AddSingleton<Services.GoogleRefitProviderService>();
	}

	static void RegisterServices(IServiceCollection services)
	{
		// Maui Block
		services.AddSingleton(CommunityToolkit.Maui.ApplicationModel.Badge.Default);

		// Application Services
		services.AddSingleton<Services.Authentication.AuthenticationService, Services.Authentication.FirebaseAuthService>();
		// These application services are singletons, so one instance and its in-memory state is
		// shared by every view model that injects it.
		services.AddSingleton<Services.TeamService>();
		services.AddSingleton<Services.RosterService>();
		services.AddSingleton<Services.BossService>();
		services.AddSingleton<Services.CalendarService>();
		services.AddSingleton<Services.DeviceInfoService>();
		services.AddSingleton<Services.GooglePlaceService>();
		services.AddSingleton<Services.LocationService>();
		// Interface-to-implementation pairs let consumers depend on IChatService and similar
		// interfaces while the container supplies the Firebase-backed class.
		services.AddSingleton<Services.Chat.IChatService, Services.Chat.FirebaseChatService>();
		services.AddSingleton<Services.Chat.TeamChannelUnreadService>();
		services.AddSingleton<Services.Chat.TeamChannelCacheService>();
		services.AddSingleton<Services.AppLinks.Interfaces.IAppLinkParser, Services.AppLinks.Impl.AppLinkParser>();
		services.AddSingleton<Services.AppLinks.Interfaces.IAppLinkService, Services.AppLinks.Impl.AppLinkService>();
		services.AddSingleton<Services.Notifications.IPushMessageService, Services.Notifications.PushMessageService>();
		services.AddSingleton<Services.Notifications.IPushTokenService, Services.Notifications.FirebasePushTokenService>();

		// Firebase
		services.AddSingleton<Services.Firebase.IFirebaseAuth, Services.Firebase.FirebaseAuthImpl>();
		// Analytics and dynamic links are transient, so each resolve creates a new wrapper. The
		// auth and storage services are singletons.
		services.AddTransient<Services.Firebase.IFirebaseAnalytics, Services.Firebase.FirebaseAnalyticsImpl>();
		services.AddTransient<Services.Firebase.IFirebaseDynamicLinks, Services.Firebase.FirebaseDynamicLinksImpl>();
		services.AddSingleton<Services.Firebase.IFirebaseStorageService, Services.Firebase.FirebaseStorageService>();

		services.AddSingleton<Services.AppConfigsService>();
	}

	static void RegisterViewModels(IServiceCollection services)
	{
		// Singleton view models keep their state for the life of the app, so returning to their
		// pages shows the same data. Transient ones further down start fresh on each resolve.
		services.AddSingleton<AppShellViewModel>();
		services.AddSingleton<Features.RouterViewModel>();
		services.AddSingleton<Features.TeamListViewModel>();
		services.AddSingleton<Features.LoginViewModel>();
		services.AddSingleton<Features.Settings.SettingsViewModel>();
		services.AddSingleton<Features.Settings.TeamNotificationsViewModel>();
		services.AddSingleton<Features.Settings.DeveloperMode.DeveloperModeViewModel>();
		services.AddSingleton<Features.Account.AccountViewModel>();
		services.AddSingleton<Features.Chat.ChatListViewModel>();
		services.AddTransient<Features.WebView.WebViewViewModel>();
		services.AddTransient<Features.Account.GuardedAccount.GuardedAccountViewModel>();
		services.AddTransient<Features.TeamSearchViewModel>();
		services.AddTransient<Features.TeamDetailsViewModel>();
		services.AddTransient<Features.Roster.RosterViewModel>();
		services.AddTransient<Features.Roster.RosterMemberDetailsViewModel>();
		services.AddTransient<Features.Roster.RosterMemberInputViewModel>();
		services.AddTransient<Features.EventDetailsViewModel>();
		services.AddTransient<Features.AddTeamViewModel>();
		services.AddTransient<Features.AddGame.ManageGameViewModel>();
		services.AddTransient<Features.ManageEventViewModel>();
		services.AddTransient<Features.Schedules.ManageEvents.LocationSearchViewModel>();
		services.AddTransient<Features.Schedules.ManageEvents.LocationDetailsViewModel>();
		services.AddTransient<Features.CreateTeamViewModel>();
		services.AddTransient<Features.CalendarSubscriptionViewModel>();
		services.AddTransient<Features.Chat.ChatPageViewModel>();
		services.AddTransient<Features.StatsViewModel>();
		services.AddTransient<Features.StandingsViewModel>();
		services.AddTransient<Features.TeamMessagesViewModel>();
		services.AddTransient<Features.ViewTeamMessageViewModel>();
		services.AddTransient<Features.ComposeTeamMessageViewModel>();
		services.AddTransient<Features.AppMessaging.AppMessagingViewModel>();
		services.AddTransient<Features.Schedules.ScoreGameViewModel>();
		services.AddTransient<Features.EditProfileViewModel>();
		services.AddTransient<Features.TeamNewsViewModel>();
		// These entries register page types inside the view-model method. The container treats
		// them the same, since only lifetime and type matter.
		services.AddTransient<Features.TeamNewsArticlePage>();
		services.AddTransient<Features.AddAGuardianPage>();
		services.AddTransient<Features.SendRsvpReminderPage>();
		services.AddTransient<Features.TeamGalleriesPage>();
		services.AddTransient<Features.GalleryPage>();
		services.AddTransient<Features.TeamGalleryPage>();
		services.AddTransient<Features.ManageMediaPage>();
		services.AddTransient<Features.ViewMediaPage>();
	}

	static void RegisterPages(IServiceCollection services)
	{
		// Singleton pages are created once and reused on every navigation. Their matching
		// singleton view models therefore stay paired with the same page instance.
		services.AddSingleton<Features.RouterPage>();
		services.AddSingleton<Features.TeamListPage>();
		services.AddSingleton<Features.Account.AccountPage>();
		services.AddSingleton<Features.LoginPage>();
		services.AddSingleton<Features.LoginPasswordPage>();
		services.AddSingleton<Features.LoginMagicLinkPage>();
		services.AddSingleton<Features.Settings.SettingsPage>();
		services.AddSingleton<Features.Settings.DeveloperMode.DeveloperModePage>();
		services.AddSingleton<Features.Chat.ChatListPage>();
		services.AddTransient<_Common.Cells.MauiColorPickerPage>();
		services.AddTransient<Features.WebView.WebViewPage>();
		services.AddTransient<Features.Settings.TeamNotificationsPage>();
		services.AddTransient<Features.Account.GuardedAccount.GuardedAccountPage>();
		services.AddTransient<Features.RemoveGuardianPage>();
		services.AddTransient<Features.TeamSearchPage>();
		services.AddTransient<Features.TeamDetailsPage>();
		services.AddTransient<Features.Roster.RosterPage>();
		services.AddTransient<Features.Roster.RosterMemberDetailsPage>();
		services.AddTransient<Features.Roster.RosterMemberInputPage>();
		services.AddTransient<Features.SchedulesPage>();
		services.AddTransient<Features.EventDetailsPage>();
		services.AddTransient<Features.AddTeamPage>();
		services.AddTransient<Features.Team.AddGame.ManageGamePage>();
		services.AddTransient<Features.CreateTeamPage>();
		services.AddTransient<Features.ManageEventPage>();
		services.AddTransient<Features.Schedules.ManageEvents.LocationSearchPage>();
		services.AddTransient<Features.Schedules.ManageEvents.LocationDetailsPage>();
		services.AddTransient<Features.CreateAccountPage>();
		services.AddTransient<Features.CalendarSubscriptionPage>();
		services.AddTransient<Features.Chat.ChatPage>();
		services.AddTransient<_Common.Components.BottomSheetComponent>();
		services.AddTransient<Features.Chat.ChatGalleryView>();
		services.AddTransient<Features.StatsPage>();
		services.AddTransient<Features.StandingsPage>();
		services.AddTransient<Features.TeamMessagesPage>();
		services.AddTransient<Features.ViewTeamMessagePage>();
		services.AddTransient<Features.ComposeTeamMessagePage>();
		services.AddTransient<Features.Schedules.ScoreGamePage>();
		services.AddTransient<Features.EditProfilePage>();
		services.AddTransient<Features.TeamNewsPage>();
		// These entries register view models in the page method. The lifetime is transient
		// whichever helper registers them.
		services.AddTransient<Features.TeamNewsArticleViewModel>();
		services.AddTransient<Features.AddAGuardianViewModel>();
		services.AddTransient<Features.RemoveGuardianViewModel>();
		services.AddTransient<Features.SendRsvpReminderViewModel>();
		services.AddTransient<Features.TeamGalleriesViewModel>();
		services.AddTransient<Features.BaseGalleryViewModel>();
		services.AddTransient<Features.TeamGalleryViewModel>();
		services.AddTransient<Features.SchedulePageViewModel>();
		services.AddTransient<Features.ManageMediaViewModel>();
		services.AddTransient<Features.ViewMediaPageViewModel>();
		services.AddTransient<_Lab.BlazorMain>();
		services.AddTransient<Features.HomePage>();
		services.AddTransient<Features.HomeViewModel>();
	}

	static void RegisterCustomHandler(MauiAppBuilder builder)
	{
		builder.ConfigureMauiHandlers(handlers =>
		{
			// Maps the INativeScheduleView abstraction to its platform handler, so any view
			// implementing that interface is rendered by ScheduleViewHandler.
			handlers.AddHandler<Common.Components.INativeScheduleView, _Common.ViewHandler.ScheduleViewHandler>();
		});

		builder.ConfigureMauiHandlers(handlers =>
		{
			handlers.AddHandler<_Common.Components.CustomEditor, _Common.ViewHandler.CustomEditorViewHandler>();
		});

		builder.ConfigureMauiHandlers(handlers =>
		{
			// Replaces the handler for every Shell with the iOS CustomShellRenderer type.
			handlers.AddHandler<Microsoft.Maui.Controls.Shell, Platforms.iOS.CustomShellRenderer>();
		});

		// On Long Press Effect
		Microsoft.Maui.Handlers.LayoutHandler.Mapper.AppendToMapping("LongPressCustomHandler", (handler, view) =>
		{
			// The mapping runs for every layout handler. The pattern match limits it to layouts
			// that implement ILayoutLongPress and whose platform view is a UIView. All other
			// layouts pass through unchanged.
			if (view is _Common.Components.ILayoutLongPress layout && handler.PlatformView is UIKit.UIView platformView)
			{
				// UIView subclasses can have user interaction turned off, and then attached
				// gesture recognizers do not fire. Setting it to true lets the long press reach
				// the recognizer.
				platformView.UserInteractionEnabled = true;
				platformView.AddGestureRecognizer(new UIKit.UILongPressGestureRecognizer(() =>
				{
					// Runs the LongPress command with a null parameter. The null-conditional call
					// makes this a no-op when the layout has no command bound.
					layout.LongPress?.Execute(null);
				}));
			}
		});
		Microsoft.Maui.Handlers.EditorHandler.Mapper.AppendToMapping("androidUnderLineHandler", (handler, view) =>
		{
		});
		Microsoft.Maui.Handlers.EntryHandler.Mapper.AppendToMapping("entryCustomHandler", (handler, view) =>
		{
		});
	}
}
