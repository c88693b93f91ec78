/*
 * The device's push registration as the app delegate and the test page use it: set up at launch,
 * given the APNs device token, and the last token known.
 */
using Foundation;
using UIKit;

namespace LanvaNix.Services.Notifications
{
	public interface IPushTokenService
	{
		PushNotificationToken LastToken { get; }

		void Initialize(UIApplication application);

		void RegisteredForRemoteNotifications(UIApplication application, NSData deviceToken);
	}
}
