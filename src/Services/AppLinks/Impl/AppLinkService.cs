/*
 * Opens the app's links: parses the link, then shows its page through Shell navigation (team
 * details, a team chat, event or game details, the user's schedule, the account, the web page for a
 * problem report, home) or finishes a magic-link sign-in or an account activation. Links to
 * content wait when nobody is signed in, until the shell hands them back once the sign-in has
 * brought it home (AppShellViewModel). Failures are raised through AppLinkError.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LanvaNix._Common.Utils;
using LanvaNix.Common;
using LanvaNix.Features;
using LanvaNix.Features.Chat;
using LanvaNix.Features.WebView;
using LanvaNix.Resources.Strings;
using LanvaNix.Services.AppLinks.Interfaces;
using LanvaNix.Services.AppLinks.Models;
using LanvaNix.Services.AppLinks.Util;
using LanvaNix.Services.Authentication;
using LanvaNix.Services.Chat;

namespace LanvaNix.Services.AppLinks.Impl
{
	/// <summary>
	/// TryOpenAppLink parses the link on the caller's thread, and the page opens later on a
	/// background task. Links that need a sign-in wait in DeferredAppLinks under an event id.
	/// HandleDeferredAppLinks replays them, and CancelDeferredAppLinks or a sign-out drops them.
	/// </summary>
	public class AppLinkService : IAppLinkService
	{
		/// <summary>
		/// Deferral id of the links that wait for a sign-in.
		/// </summary>
		public const string AuthenticationEventId = "authentication";

		/// <summary>
		/// The page that a report-problem link opens (as Settings' Report a problem does).
		/// </summary>
		public const string ReportProblemUrl = "https://example.org/help/report-a-problem";

		protected IAppLinkParser Parser { get; }
		protected AuthenticationService AuthenticationService { get; }
		/// <summary>
		/// Lists keep their links in arrival order. The defer, handle and cancel methods all lock
		/// on this dictionary.
		/// </summary>
		protected Dictionary<string, List<AppLink>> DeferredAppLinks { get; } = new();

		/// <summary>
		/// These three services are looked up through Locator each time they are read, not once at
		/// construction.
		/// </summary>
		protected virtual TeamService TeamService => Locator.GetService<TeamService>();
		protected virtual CalendarService CalendarService => Locator.GetService<CalendarService>();
		protected virtual IChatService ChatService => Locator.GetService<IChatService>();

		/// <summary>
		/// When this is false, every link is refused without raising AppLinkError.
		/// </summary>
		public bool AppLinkingEnabled { get; set; } = true;

		/// <summary>
		/// When the delegate returns false, the link is reported as handled (true) but is not
		/// opened. A null delegate lets every link through.
		/// </summary>
		public ShouldOpenAppLink ShouldOpenAppLink { get; set; }

		public event EventHandler<AppLink> AppLinkOpened;

		public event EventHandler<Exception> AppLinkError;

		public AppLinkService(IAppLinkParser parser, AuthenticationService authenticationService)
		{
			Parser = parser ?? throw new ArgumentNullException(nameof(parser));
			AuthenticationService = authenticationService ?? throw new ArgumentNullException(nameof(authenticationService));
			// A sign-out drops the links that were waiting for a sign-in, so they are not replayed
			// at the next sign-in.
			AuthenticationService.LogOutSuccess += (sender, e) => CancelDeferredAppLinks(AuthenticationEventId);
		}

		/// <summary>
		/// Returns false for blank input, for input that does not parse, or when linking is
		/// disabled. Returns true once the link parses, even if it is vetoed. True does not mean
		/// the page is shown yet.
		/// </summary>
		public virtual bool TryOpenAppLink(string uri, out AppLink appLink)
		{
			appLink = null;
			if (!AppLinkingEnabled || string.IsNullOrWhiteSpace(uri))
			{
				return false;
			}

			// AppLinkError is raised only for non-blank text that is not an absolute URI or does
			// not match a route.
			if (!Uri.TryCreate(uri.Trim(), UriKind.Absolute, out var parsedUri) || !Parser.TryParseUri(parsedUri, out appLink))
			{
				AppLinkError?.Invoke(this, new FormatException($"Not an app link: {uri}"));
				return false;
			}

			if (ShouldOpenAppLink?.Invoke(appLink) == false)
			{
				return true;
			}

			// The link is copied to a local because C# does not let a lambda capture an out
			// parameter.
			var link = appLink;
			// This is fire-and-forget: failures while opening come back through AppLinkError from
			// OpenAppLinkAsync.
			Task.Run(() => OpenAppLinkAsync(link));
			return true;
		}

		/// <summary>
		/// Duplicates are not checked, so a link deferred twice opens twice.
		/// </summary>
		public virtual void DeferAppLinkUntil(AppLink appLink, string eventId)
		{
			lock (DeferredAppLinks)
			{
				if (!DeferredAppLinks.TryGetValue(eventId, out var links))
				{
					DeferredAppLinks[eventId] = links = new List<AppLink>();
				}

				links.Add(appLink);
			}
		}

		public virtual void HandleDeferredAppLinks(string eventId)
		{
			List<AppLink> links;
			lock (DeferredAppLinks)
			{
				// The list is removed under the lock, so each one is replayed at most once. The
				// links open outside the lock, and each re-checks sign-in, so it may be deferred
				// again.
				if (!DeferredAppLinks.Remove(eventId, out links))
				{
					return;
				}
			}

			foreach (var link in links)
			{
				// Each link runs on its own task, so the order they open in is not fixed.
				Task.Run(() => OpenAppLinkAsync(link));
			}
		}

		public virtual void CancelDeferredAppLinks(string eventId)
		{
			lock (DeferredAppLinks)
			{
				DeferredAppLinks.Remove(eventId);
			}
		}

		protected virtual async Task OpenAppLinkAsync(AppLink appLink)
		{
			try
			{
				// Only the types listed in NeedsSignIn wait for a sign-in. Home, report-problem,
				// magic-link and activation links open while signed out.
				if (NeedsSignIn(appLink.Type) && !await AuthenticationService.IsAuthenticatedAsync())
				{
					DeferAppLinkUntil(appLink, AuthenticationEventId);
					return;
				}

				await ShowAppLinkAsync(appLink);
				AppLinkOpened?.Invoke(this, appLink);
			}
			catch (Exception ex)
			{
				AppLinkError?.Invoke(this, ex);
			}
		}

		/// <summary>
		/// For example, Team gives true and MagicLink gives false.
		/// </summary>
		protected static bool NeedsSignIn(LinkType type)
		{
			return type is LinkType.Team or LinkType.Chat or LinkType.Event or LinkType.Game or LinkType.UserSchedule or LinkType.Account;
		}

		protected virtual async Task ShowAppLinkAsync(AppLink appLink)
		{
			var routes = Routes.Instance;
			switch (appLink.Type)
			{
				case LinkType.App:
					Navigation.NavigateTo(routes.HomeRoute);
					break;

				case LinkType.Account:
					Navigation.NavigateTo(routes.AccountRoute);
					break;

				case LinkType.UserSchedule:
					// The "//" prefix makes this an absolute Shell route, which replaces the
					// current navigation stack.
					Navigation.NavigateTo("//" + routes.SchedulesRoute, null, false);
					break;

				case LinkType.ReportProblem:
					var page = new WebViewItem { Title = AppResources.ReportAProblem, Url = ReportProblemUrl };
					Navigation.NavigateTo(routes.Webview, new Dictionary<string, object> { { nameof(WebViewItem), page } });
					break;

				case LinkType.Team:
					// A missing team throws KeyNotFoundException, which OpenAppLinkAsync reports
					// through AppLinkError. The id is null when the route has no TeamId.
					var team = await TeamService.GetTeamByIdAsync(Parameter(appLink, PathVars.TeamId))
						?? throw new KeyNotFoundException($"No team for {appLink.Uri}");
					Navigation.NavigateTo(routes.TeamCreatedTeamRoute, TeamDetailsQueryProperty.Create(team), false);
					break;

				case LinkType.Chat:
					// Passing false means no login page is shown. A null user passes a null Uuid
					// to the chat lookup.
					var user = await AuthenticationService.GetAuthenticatedUserAsync(false);
					var channel = await ChatService.GetChatChannelByUserAsync(user?.Uuid, Parameter(appLink, PathVars.ChatId))
						?? throw new KeyNotFoundException($"No chat for {appLink.Uri}");
					Navigation.NavigateTo(routes.ChatRoute, ChatQueryProperty.Create(new ChannelViewItem { Value = channel }));
					break;

				case LinkType.Event:
				case LinkType.Game:
					// Game routes carry GameId and event routes carry EventId. Both are looked up
					// as calendar events under the team id.
					var eventId = Parameter(appLink, appLink.Type == LinkType.Game ? PathVars.GameId : PathVars.EventId);
					var calendarEvent = await CalendarService.GetCalendarEventByIdAsync(Parameter(appLink, PathVars.TeamId), eventId)
						?? throw new KeyNotFoundException($"No event for {appLink.Uri}");
					Navigation.NavigateTo(routes.EventDetailsRoute, EventDetailsQueryProperty.Create(calendarEvent));
					break;

				case LinkType.MagicLink:
					var signedIn = await AuthenticationService.SignInWithMagicLinkAsync(Parameter(appLink, PathVars.Token));
					// Signed in (here and by an activation), the login page's own AuthenticationSuccess handler brings Shell home (as a password sign-in does).
					if (!signedIn)
					{
						// A refused magic link leaves the user on the login page.
						Navigation.NavigateTo(routes.LoginPageRoute);
					}
					break;

				case LinkType.AccountActivation:
					await AuthenticationService.ActivateAccountAsync(Parameter(appLink, PathVars.Token));
					// The result of ActivateAccountAsync is not used. The login page shows
					// whenever no session exists afterwards, whether the activation failed or
					// returned no token.
					if (!await AuthenticationService.IsAuthenticatedAsync())
					{
						Navigation.NavigateTo(routes.LoginPageRoute);
					}
					break;

				default:
					// Any other LinkType throws NotSupportedException, which is reported through
					// AppLinkError.
					throw new NotSupportedException($"No page for {appLink.Uri}");
			}
		}

		protected static string Parameter(AppLink appLink, string name)
		{
			// Returns null when Parameters is null or has no entry for the name.
			return appLink.Parameters is not null && appLink.Parameters.TryGetValue(name, out var value) ? value : null;
		}
	}
}
