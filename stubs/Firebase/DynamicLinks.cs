// Stands in for Firebase.DynamicLinks: builds long links from their parts, shortens them to links kept in memory for the
// process, and hands back the deep link of a URL on a link domain (one this process built links for, a *.page.link host
// or one listed in CustomDomains).
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Web;
using Foundation;

namespace Firebase.DynamicLinks
{
	/// <summary>
	/// Short links live only in the static ShortLinks map for this process. HandleUniversalLink
	/// resolves them from that map by exact AbsoluteString match. The real Firebase SDK resolves
	/// short links through its service, so a short link from another process or a different
	/// spelling of the URL gives the error here.
	/// </summary>
	public class DynamicLinks : NSObject
	{
		internal static readonly ConcurrentDictionary<string, NSUrl> ShortLinks = new();
		internal static readonly ConcurrentDictionary<string, bool> LinkHosts = new(StringComparer.OrdinalIgnoreCase);

		public static DynamicLinks SharedInstance { get; } = new DynamicLinks();

		public static ICollection<string> CustomDomains => LinkHosts.Keys;

		public static void AddCustomDomain(string host) => LinkHosts[host] = true;

		public static void PerformDiagnostics(Action<string, bool> completion)
		{
			// This stub reports only the number of known link domains and never flags an error,
			// where the real SDK checks the app's link configuration.
			completion?.Invoke($"{LinkHosts.Count} link domain(s) known", false);
		}

		public bool MatchesShortLinkFormat(NSUrl url) => url?.Host != null && IsLinkHost(url.Host) && url.Path.Trim('/').Length > 0;

		public bool HandleUniversalLink(NSUrl url, Action<DynamicLink, NSError> completion)
		{
			if (url?.Host == null || !IsLinkHost(url.Host))
			{
				return false;
			}
			var deepLink = ShortLinks.TryGetValue(url.AbsoluteString, out var longLink) ? DeepLinkOf(longLink) : DeepLinkOf(url);
			if (deepLink == null)
			{
				completion?.Invoke(null, new NSError(new NSString("com.firebase.dynamicLinks"), 1, NSDictionary.FromObjectAndKey(
					new NSString("The link is not a dynamic link of this app"), NSError.LocalizedDescriptionKey)));
			}
			else
			{
				completion?.Invoke(new DynamicLink(deepLink), null);
			}
			return true;
		}

		static bool IsLinkHost(string host) => LinkHosts.ContainsKey(host) || host.EndsWith(".page.link", StringComparison.OrdinalIgnoreCase);

		static NSUrl DeepLinkOf(NSUrl url)
		{
			var link = url.Query == null ? null : HttpUtility.ParseQueryString(url.Query)["link"];
			return string.IsNullOrEmpty(link) ? null : new NSUrl(link);
		}
	}

	public class DynamicLink : NSObject
	{
		internal DynamicLink(NSUrl url) => Url = url;

		public NSUrl Url { get; }
	}

	public class DynamicLinkComponents : NSObject
	{
		readonly NSUrl link;
		readonly string domainUriPrefix;

		public DynamicLinkComponents(NSUrl link, string domainUriPrefix)
		{
			this.link = link ?? throw new ArgumentNullException(nameof(link));
			this.domainUriPrefix = (domainUriPrefix ?? throw new ArgumentNullException(nameof(domainUriPrefix))).TrimEnd('/');
			if (Uri.TryCreate(this.domainUriPrefix, UriKind.Absolute, out var prefix))
			{
				DynamicLinks.AddCustomDomain(prefix.Host);
			}
		}

		public DynamicLinkiOSParameters IOSParameters { get; set; }

		public DynamicLinkAndroidParameters AndroidParameters { get; set; }

		// The long link: the domain prefix with the deep link and the platform parameters in its query.
		public NSUrl Url
		{
			get
			{
				var query = new List<string> { "link=" + Uri.EscapeDataString(link.AbsoluteString) };
				if (IOSParameters != null)
				{
					query.Add("ibi=" + Uri.EscapeDataString(IOSParameters.BundleId));
					if (!string.IsNullOrEmpty(IOSParameters.AppStoreId))
					{
						query.Add("isi=" + Uri.EscapeDataString(IOSParameters.AppStoreId));
					}
				}
				if (AndroidParameters != null)
				{
					query.Add("apn=" + Uri.EscapeDataString(AndroidParameters.PackageName));
				}
				return new NSUrl(domainUriPrefix + "/?" + string.Join("&", query));
			}
		}

		public Task<DynamicLinkComponentsShortenResult> GetShortenUrlAsync()
		{
			var longLink = Url;
			const string alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
			string shortLink;
			do
			{
				// The 17 random characters are retried until TryAdd succeeds, so a collision never
				// overwrites a link kept earlier.
				shortLink = domainUriPrefix + "/" + RandomNumberGenerator.GetString(alphabet, 17);
			}
			while (!DynamicLinks.ShortLinks.TryAdd(shortLink, longLink));
			return Task.FromResult(new DynamicLinkComponentsShortenResult(new NSUrl(shortLink)));
		}
	}

	public class DynamicLinkComponentsShortenResult : NSObject
	{
		internal DynamicLinkComponentsShortenResult(NSUrl shortUrl) => ShortUrl = shortUrl;

		public NSUrl ShortUrl { get; }

		/// <summary>
		/// This is always empty here, while the real shorten result carries the warnings the
		/// service returns.
		/// </summary>
		public string[] Warnings { get; } = Array.Empty<string>();
	}

	public class DynamicLinkiOSParameters : NSObject
	{
		public DynamicLinkiOSParameters(string bundleId) => BundleId = bundleId ?? throw new ArgumentNullException(nameof(bundleId));

		public string BundleId { get; }

		public string AppStoreId { get; set; }
	}

	public class DynamicLinkAndroidParameters : NSObject
	{
		public DynamicLinkAndroidParameters(string packageName) => PackageName = packageName ?? throw new ArgumentNullException(nameof(packageName));

		public string PackageName { get; }
	}
}
