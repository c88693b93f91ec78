/*
 * Makes the app's own links (the AppLinkRoutes paths under the app's link address) for sharing and
 * for in-app shortcuts, and turns a link into a shareable short link through Firebase Dynamic Links.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanvaNix.ExtensionMethods;
using LanvaNix.Services.AppLinks.Util;
using LanvaNix.Services.Firebase;

namespace LanvaNix.Services.AppLinks
{
	public static class AppLinkBuilder
	{
		public const string Scheme = "https";
		public const string Host = "app.lanvanix.example";
		public static readonly string BaseUrl = $"{Scheme}://{Host}";

		public static string GetTeamDetailsUri(string teamId)
		{
			return Build(AppLinkRoutes.TeamDetails, new() { [PathVars.TeamId] = teamId });
		}

		public static string GetChatDetailsUri(string teamId, string chatId)
		{
			return Build(AppLinkRoutes.ChatDetails, new() { [PathVars.TeamId] = teamId, [PathVars.ChatId] = chatId });
		}

		public static string GetEventDetailsUri(string teamId, string eventId)
		{
			return Build(AppLinkRoutes.EventDetails, new() { [PathVars.TeamId] = teamId, [PathVars.EventId] = eventId });
		}

		/// <summary>
		/// The short link for <paramref name="uri"/>, or the link itself when none can be made.
		/// </summary>
		public static async Task<Uri> CreateAppLink(string uri)
		{
			try
			{
				var link = await Locator.GetService<IFirebaseDynamicLinks>().CreateDeepLink(uri);
				if (link is not null)
				{
					return link;
				}
			}
			catch (Exception ex)
			{
				ex.ReportNonFatalException();
			}

			return new Uri(uri);
		}

		static string Build(string route, Dictionary<string, string> values)
		{
			var path = route;
			foreach (var value in values)
			{
				path = path.Replace("{" + value.Key + "}", Uri.EscapeDataString(value.Value ?? string.Empty));
			}

			return BaseUrl + path;
		}
	}
}
