using System.Text.Json;
using Firebase.DynamicLinks;
using Foundation;
using LanvaNix.Services;
using LanvaNix.Services.AppLinks.Interfaces;
using LanvaNix.Services.AppLinks.Models;

namespace LanvaNix
{
    public static class AppLinkHelper
    {
        public static bool ContinueUserActivity(NSUserActivity userActivity)
        {
            // We could potentially have either an app link or a firebase dynamic link
            // First try to parse it with the app link service
            if (HandleAppLinkUserActivity(userActivity))
            {
                return true;
            }
            else if (HandleFirebaseDynamicLink(userActivity.WebPageUrl))
            {
                // Otherwise, check if it's a firebase dynamic link
                return true;
            }

            return false;

        }

        public static bool OpenUrl(NSUrl? url)
        {
            if (url is not null)
            {
                // We could potentially have either an app link or a firebase dynamic link
                // First try to parse it with the app link service
                if (HandleAppLinkUrl(url))
                {
                    return true;
                }
                else if (HandleFirebaseDynamicLink(url))
                {
                    // Otherwise, check if it's a firebase dynamic link
                    return true;
                }

            }
            return false;
        }

        public static bool HandleAppLinkUserActivity(NSUserActivity userActivity)
        {
            // Check to see if this intent is an app link
            // First, check if the user activity is a web browsing URL type
            if (userActivity.ActivityType != NSUserActivityType.BrowsingWeb)
            {
                return false;
            }

            return HandleAppLinkUrl(userActivity.WebPageUrl);
        }

        public static bool HandleFirebaseDynamicLink(NSUrl? url)
        {
            var didHandle = DynamicLinks.SharedInstance.HandleUniversalLink(url, (dynamicLink, error) =>
            {
                // Should have a valid and internal dynamic link URL
                if (dynamicLink != null)
                {
                    HandleAppLinkUrl(dynamicLink.Url);
                }

            });
            System.Diagnostics.Debug.WriteLine("Attempted to handle Firebase Dynamic link: " + didHandle);

            return didHandle;
        }

        public static bool HandleAppLinkUrl(NSUrl? url)
        {
            var urlString = url?.AbsoluteString;
            return HandleAppLinkUrl(urlString);

        }

        public static bool HandleAppLinkUrl(string? url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }

            // Then parse it using the App Link Service
            var appLinkService = Locator.GetService<IAppLinkService>();
            if (appLinkService.TryOpenAppLink(url, out AppLink appLink))
            {
                return true;
            }
            else
            {
                // We didn't get anything and don't know what to do with it.
                System.Diagnostics.Debug.WriteLine($"Could not open app link from url '{url}'.");
            }

            return false;
        }
    }
}
