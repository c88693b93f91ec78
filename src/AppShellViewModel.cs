/*
 * The shell's view model: it sends a signed-out user to the login page, signs in from magic links and
 * activates accounts from activation links, and opens the other app links and push messages that reach
 * the app on their tab, holding those that come before sign-in until the user is signed in.
 */
using LanvaNix._Common.Utils;
using LanvaNix.Common;
using LanvaNix.Services.AppLinks.Interfaces;
using LanvaNix.Services.AppLinks.Models;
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
		appLinkService.AppLinkOpened += OnAppLinkOpened;
		if (this.pushMessageService != null)
		{
			this.pushMessageService.MessageReceived += OnPushMessageReceived;
		}
	}

	void OnAuthenticationSuccess(object sender, AuthenticationSuccessEventArgs e)
	{
		appLinkService.HandleDeferredAppLinks(SignedInEventId);
		pushMessageService?.HandleDeferredPushMessages(SignedInEventId);
	}

	void OnLogOutSuccess(object sender, LogOutSuccessEventArgs e)
	{
		appLinkService.CancelDeferredAppLinks(SignedInEventId);
		pushMessageService?.CancelDeferredPushMessages(SignedInEventId);
		// The login item still holds the page the sign-in left it on (password, create account): back to its root before it shows.
		MainThread.BeginInvokeOnMainThread(() => Shell.Current?.Items.SelectMany(i => i.Items).FirstOrDefault(s => s.CurrentItem?.Route == "login")?.Navigation.PopToRootAsync(false));
		Navigation.NavigateTo(Routes.Instance.LoginPageRoute, null, true);
	}

	async void OnAppLinkOpened(object sender, AppLink appLink)
	{
		string token = null;
		appLink.Parameters?.TryGetValue(PathVars.Token, out token);
		switch (appLink.Type)
		{
			case LinkType.MagicLink:
				await authenticationService.SignInWithMagicLinkAsync(token);
				return;
			case LinkType.AccountActivation:
				await authenticationService.ActivateAccountAsync(token);
				return;
		}

		if (!await authenticationService.IsAuthenticatedAsync())
		{
			appLinkService.DeferAppLinkUntil(appLink, SignedInEventId);
			return;
		}
		var route = appLink.Type switch
		{
			LinkType.Account => Routes.Instance.AccountRoute,
			LinkType.UserSchedule => Routes.Instance.SchedulesRoute,
			LinkType.Chat => Routes.Instance.ChatListRoute,
			_ => Routes.Instance.HomeRoute,
		};
		Navigation.NavigateTo("//" + route, null, false);
	}

	async void OnPushMessageReceived(object sender, PushNotificationMessage message)
	{
		if (!await authenticationService.IsAuthenticatedAsync())
		{
			pushMessageService.DeferPushMessageUntil(message, SignedInEventId);
			return;
		}
		var route = message switch
		{
			ChatPushNotificationMessage => Routes.Instance.ChatListRoute,
			EventRelatedPushNotificationMessage => Routes.Instance.SchedulesRoute,
			_ => Routes.Instance.HomeRoute,
		};
		Navigation.NavigateTo("//" + route, null, false);
	}
}
