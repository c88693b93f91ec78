/*
 * Application delegate for the iOS MAUI app. At launch it sets up Firebase and Crashlytics, runs
 * dynamic link diagnostics, then initializes platform services, push notifications, mobile ads and
 * the tracking prompt before the base class starts the app. Universal links and opened URLs go to
 * AppLinkHelper. The APNs device token is handed to the push token service fetched from Locator.
 */
using Firebase.Core;
using Firebase.DynamicLinks;
using Foundation;
using Google.MobileAds;
using Microsoft.Maui;
using Microsoft.Maui.Controls.Compatibility;
using Microsoft.Maui.Controls.Hosting;
using LanvaNix.Services;
using LanvaNix.Services.AppLinks.Interfaces;
using LanvaNix.Services.AppLinks.Models;
using LanvaNix.Services.Notifications;
using LanvaNix.Services.Notifications.Messages;
using UIKit;

namespace LanvaNix;

[Register("AppDelegate")]
public class AppDelegate : MauiUIApplicationDelegate
{
    void InitializeMobileAds()
    {
        // The callback receives the initialization status, but CompletionHandler has an empty body
        // and ignores it.
        MobileAds.SharedInstance.Start(CompletionHandler);
    }

    void CompletionHandler(InitializationStatus status)
    {
    }

    public override bool ContinueUserActivity(UIKit.UIApplication application, NSUserActivity userActivity, UIApplicationRestorationHandler completionHandler)
    {
        // True means AppLinkHelper handled the activity, either as an app link or as a Firebase
        // dynamic link.
        return AppLinkHelper.ContinueUserActivity(userActivity);
    }

    public override bool OpenUrl(UIKit.UIApplication app, NSUrl url, NSDictionary options)
    {
        return AppLinkHelper.OpenUrl(url);
    }

    protected override MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();

    public override bool FinishedLaunching(UIApplication application, NSDictionary launchOptions)
    {
        // Inits Firebase
        Firebase.Core.App.Configure();

        // Inits Crashlytics
        Firebase.Crashlytics.Crashlytics.SharedInstance.Init();
        // Collection is enabled before any pending reports are sent.
        Firebase.Crashlytics.Crashlytics.SharedInstance.SetCrashlyticsCollectionEnabled(true);
        Firebase.Crashlytics.Crashlytics.SharedInstance.SendUnsentReports();

        // Run diagnostics for dynamic links
        DynamicLinks.PerformDiagnostics(null);
        // Platform services are set up first, then the steps below. InitializePushNotifications
        // resolves PushTokenService from Locator only at that point.
        MauiProgram.InitializePlatformServices();
        InitializePushNotifications();
        InitializeMobileAds();
        RequestTrackingAuthorization();

        // The base implementation builds the MAUI app through CreateMauiApp.
        return base.FinishedLaunching(application, launchOptions);
    }

    protected virtual void RequestTrackingAuthorization()
    {
        // iOS Device needs to be 14.5 or later
        if (UIDevice.CurrentDevice.CheckSystemVersion(14, 5))
        {
            // Below 14.5 no prompt is shown. Otherwise the user's choice reaches
            // OnAuthorizationResponse, which ignores it.
            AppTrackingTransparency.ATTrackingManager.RequestTrackingAuthorization(OnAuthorizationResponse);
        }
    }

    protected virtual void OnAuthorizationResponse(AppTrackingTransparency.ATTrackingManagerAuthorizationStatus status)
    {

    }

    /// <summary>
    /// The service is resolved again from Locator on every access, not cached.
    /// </summary>
    protected virtual IPushTokenService PushTokenService => Locator.GetService<IPushTokenService>();

    protected virtual void InitializePushNotifications()
    {
        PushTokenService.Initialize(UIApplication.SharedApplication);
    }

    /// <summary>
    /// The export binds the Objective-C selector, so iOS calls this method with the APNs token. If
    /// Locator yields null, the token is dropped.
    /// </summary>
    [Export("application:didRegisterForRemoteNotificationsWithDeviceToken:")]
    public virtual void RegisteredForRemoteNotifications(UIApplication application, NSData deviceToken)
    {
        // a user has just opened the app, or enabled push notifications in settings. We need to
        // give a new token to Firebase, which this passes on
        PushTokenService?.RegisteredForRemoteNotifications(application, deviceToken);
    }
}
