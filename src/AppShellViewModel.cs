/*
 * The shell's view model: it sends a signed-out user to the login page, and opens the push messages that
 * reach the app through the app link of what they name (AppLinkService opens links, signs in from magic
 * links and activates accounts), holding those that come before sign-in until the sign-in has brought Shell home.
 */
using LanvaNix._Common.Utils;
using LanvaNix.Common;
using LanvaNix.Services.AppLinks;
using LanvaNix.Services.AppLinks.Impl;
using LanvaNix.Services.AppLinks.Interfaces;
using LanvaNix.Services.AppLinks.Util;
using LanvaNix.Services.Authentication;
using LanvaNix.Services.Notifications;
using LanvaNix.Services.Notifications.Messages;

namespace LanvaNix;

public partial class AppShellViewModel : ObservableObject
{
	public const string SignedInEventId = "signed_in";

	readonly AuthenticationService authenticationService;
	readonly IAppLinkService appLinkService;
	readonly PushMessageService pushMessageService;

	public AppShellViewModel(AuthenticationService authenticationService, IAppLinkService appLinkService, IPushMessageService pushMessageService)
	{
		this.authenticationService = authenticationService;
		this.appLinkService = appLinkService;
		this.pushMessageService = pushMessageService as PushMessageService;

		authenticationService.AuthenticationSuccess += OnAuthenticationSuccess;
		authenticationService.LogOutSuccess += OnLogOutSuccess;
		if (this.pushMessageService != null)
		{
			this.pushMessageService.MessageReceived += OnPushMessageReceived;
		}
	}

	// The login page's own handler moves Shell home: what was held (pushes, links) opens on top of home once Shell shows it.
	void OnAuthenticationSuccess(object sender, AuthenticationSuccessEventArgs e)
	{
		MainThread.BeginInvokeOnMainThread(() => Shell.Current.Navigated += OnNavigatedAfterSignIn);
	}

	void OnNavigatedAfterSignIn(object sender, ShellNavigatedEventArgs e)
	{
		if (e.Current.Location.OriginalString.StartsWith("//" + Routes.Instance.HomeRoute))
		{
			Shell.Current.Navigated -= OnNavigatedAfterSignIn;
			pushMessageService?.HandleDeferredPushMessages(SignedInEventId);
			appLinkService.HandleDeferredAppLinks(AppLinkService.AuthenticationEventId);
		}
	}

	void OnLogOutSuccess(object sender, LogOutSuccessEventArgs e)
	{
		pushMessageService?.CancelDeferredPushMessages(SignedInEventId);
		// The login item still holds the page the sign-in left it on (password, create account): back to its root before it shows.
		MainThread.BeginInvokeOnMainThread(() => Shell.Current?.Items.SelectMany(i => i.Items).FirstOrDefault(s => s.CurrentItem?.Route == "login")?.Navigation.PopToRootAsync(false));
		Navigation.NavigateTo(Routes.Instance.LoginPageRoute, null, true);
	}

	async void OnPushMessageReceived(object sender, PushNotificationMessage message)
	{
		if (!await authenticationService.IsAuthenticatedAsync())
		{
			pushMessageService.DeferPushMessageUntil(message, SignedInEventId);
			return;
		}
		var link = message switch
		{
			ChatPushNotificationMessage chat => AppLinkBuilder.GetChatDetailsUri(chat.TeamId, chat.ChannelId),
			EventSeriesPushNotificationMessage series => AppLinkBuilder.GetTeamDetailsUri(series.TeamId),
			EventRelatedPushNotificationMessage related => AppLinkBuilder.GetEventDetailsUri(related.TeamId, related.EventId),
			TeamPushNotificationMessage team => AppLinkBuilder.GetTeamDetailsUri(team.TeamId),
			_ => AppLinkBuilder.BaseUrl + AppLinkRoutes.Home,
		};
		appLinkService.TryOpenAppLink(link, out _);
	}
}
