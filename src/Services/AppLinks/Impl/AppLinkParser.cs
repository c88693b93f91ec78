/*
 * Reads the app's links: an http(s) link to the app's link address, or a link in the app's own
 * scheme (lanvanix://team/42), whose path matches one of the AppLinkRoutes templates. A template
 * matches a path with the same number of segments whose fixed segments are equal (ignoring case);
 * its {Name} segments become the link's parameters. Anything else is refused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanvaNix.Services.AppLinks.Interfaces;
using LanvaNix.Services.AppLinks.Models;
using LanvaNix.Services.AppLinks.Util;

namespace LanvaNix.Services.AppLinks.Impl
{
	public class AppLinkParser : IAppLinkParser, IUriLinkFilter
	{
		public const string AppScheme = "lanvanix";

		protected static readonly (string Template, LinkType Type)[] RouteTemplates =
		{
			(AppLinkRoutes.Home, LinkType.App),
			(AppLinkRoutes.Account, LinkType.Account),
			(AppLinkRoutes.AccountActivate, LinkType.AccountActivation),
			(AppLinkRoutes.MagicLinkSignIn, LinkType.MagicLink),
			(AppLinkRoutes.ChatDetails, LinkType.Chat),
			(AppLinkRoutes.EventDetails, LinkType.Event),
			(AppLinkRoutes.EventDetails2, LinkType.Event),
			(AppLinkRoutes.GameDetails, LinkType.Game),
			(AppLinkRoutes.GameDetails2, LinkType.Game),
			(AppLinkRoutes.ReportProblem, LinkType.ReportProblem),
			(AppLinkRoutes.TeamDetails, LinkType.Team),
			(AppLinkRoutes.UserSchedule, LinkType.UserSchedule),
		};

		public virtual bool TryParseUri(Uri uri, out AppLink appLink)
		{
			appLink = null;
			if (uri is null || !uri.IsAbsoluteUri)
			{
				return false;
			}

			string path;
			if (string.Equals(uri.Scheme, AppScheme, StringComparison.OrdinalIgnoreCase))
			{
				// lanvanix://team/42: the first segment stands where the host is
				path = "/" + uri.Host + uri.AbsolutePath;
			}
			else if (GetSupportedSchemes().Contains(uri.Scheme) && GetSupportedAuthorities(uri.Scheme).Contains(uri.Host))
			{
				path = uri.AbsolutePath;
			}
			else
			{
				return false;
			}

			var segments = Split(path);
			foreach (var (template, type) in RouteTemplates)
			{
				if (TryMatch(Split(template), segments, out var parameters))
				{
					appLink = new AppLink
					{
						Type = type,
						Uri = uri,
						Parameters = parameters
					};
					return true;
				}
			}

			return false;
		}

		public virtual ISet<string> GetSupportedSchemes()
		{
			return new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "https", "http", AppScheme };
		}

		public virtual ISet<string> GetSupportedAuthorities(string scheme)
		{
			return new HashSet<string>(StringComparer.OrdinalIgnoreCase) { AppLinkBuilder.Host };
		}

		static string[] Split(string path)
		{
			return (path ?? string.Empty).Split('/', StringSplitOptions.RemoveEmptyEntries)
				.Select(Uri.UnescapeDataString)
				.ToArray();
		}

		static bool TryMatch(string[] template, string[] segments, out Dictionary<string, string> parameters)
		{
			parameters = null;
			if (template.Length != segments.Length)
			{
				return false;
			}

			var values = new Dictionary<string, string>();
			for (int i = 0; i < template.Length; i++)
			{
				var part = template[i];
				if (part.StartsWith('{') && part.EndsWith('}'))
				{
					values[part[1..^1]] = segments[i];
				}
				else if (!string.Equals(part, segments[i], StringComparison.OrdinalIgnoreCase))
				{
					return false;
				}
			}

			parameters = values;
			return true;
		}
	}
}
