/*
 * Builds Firebase Dynamic Links that open the iOS or Android app, and prefers the shortened form
 * of the link when the shortening service returns one.
 */
using System;
using System.Threading.Tasks;
using Firebase.DynamicLinks;
using Foundation;
using LanvaNix.ExtensionMethods;

namespace LanvaNix.Services.Firebase
{
	public class FirebaseDynamicLinksImpl : IFirebaseDynamicLinks
	{
		const string AppStoreId = "YOUR_APP_STORE_ID";
		const string FirebaseDomainPrefix = "https://links.example";
		const string iOSBundleIdentifier = "com.example.app.ios";
		const string AndroidPackageName = "com.example.app.android";

		public virtual async Task<Uri> CreateDeepLink(string uri)
		{
			if (uri is null)
			{
				throw new ArgumentNullException(nameof(uri));
			}

			var nsurl = new NSUrl(uri);

			// The target URI becomes the deep link under the domain prefix, with iOS bundle and
			// App Store parameters plus an Android package name.
			var components = new DynamicLinkComponents(nsurl, FirebaseDomainPrefix)
			{
				IOSParameters = new DynamicLinkiOSParameters(iOSBundleIdentifier)
				{
					AppStoreId = AppStoreId
				},
				AndroidParameters = new DynamicLinkAndroidParameters(AndroidPackageName)
			};

			// The long link is kept as the fallback, so a failed or empty shortening still returns
			// a usable link.
			var link = components.Url;
			try
			{
				var shortenedLink = await components.GetShortenUrlAsync();
				if (shortenedLink is not null)
				{
					link = shortenedLink.ShortUrl;
				}
			}
			catch (Exception ex)
			{
				ex.ReportNonFatalException();
			}

			// Returns null only when neither a long nor a short link could be built.
			return link is not null ? new Uri(link.AbsoluteString) : null;
		}
	}
}
