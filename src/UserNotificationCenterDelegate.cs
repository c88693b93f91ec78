using Foundation;
using LanvaNix.Services;
using LanvaNix.Services.Firebase;
using LanvaNix.Services.Notifications;
using UIKit;
using UserNotifications;

namespace LanvaNix
{
    public class UserNotificationCenterDelegate : UNUserNotificationCenterDelegate
    {
        protected virtual IPushTokenService PushTokenService => Locator.GetService<IPushTokenService>();

        public override void WillPresentNotification(UNUserNotificationCenter center,
            UNNotification notification, Action<UNNotificationPresentationOptions> completionHandler)
        {
            // Tell system to display the notification anyway or use
            // `None` to say we have handled the display locally.
            completionHandler(
                UNNotificationPresentationOptions.Banner
                | UNNotificationPresentationOptions.List
                | UNNotificationPresentationOptions.Sound);
        }

        public override void DidReceiveNotificationResponse(UNUserNotificationCenter center, UNNotificationResponse response, Action completionHandler)
        {
            // A notification was just received through APNS
            // Do something with the notification

            NSDictionary cocoaUserInfo = response.Notification.Request.Content.UserInfo;
            Dictionary<object, object> userInfo = FirebaseExtensions.FromNative(cocoaUserInfo) as Dictionary<object, object>;

            PushNotificationHelper.HandlePushMessage(userInfo);

            // System will clear badge if we return without handling (tell it we did handle)
            completionHandler();
        }
    }
}
