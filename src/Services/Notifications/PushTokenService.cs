/*
 * Manages the device's push registration: notification permission, the APNs token, the Firebase
 * Cloud Messaging token, and its cache entry. Initialize installs the notification delegate and
 * starts the async flow. That flow asks for permission, then either subscribes to a topic and
 * registers the FCM token, or unregisters the cached token. After either branch it attaches a
 * messaging delegate, so later token refreshes also reach RegisterToken. LastToken and the secure
 * cache entry are kept in step. A successful sign-in starts the flow again, and sign-out runs the
 * unregister step. UpdatePushTokenAsync and DidRegisterToken are no-op hooks for subclasses.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;
using AsyncAwaitBestPractices;
using Firebase.CloudMessaging;
using Foundation;
using Microsoft.Maui.ApplicationModel;
using UIKit;
using UserNotifications;
using LanvaNix.ExtensionMethods;
using LanvaNix.Services.Authentication;
using LanvaNix.Services.Firebase;

namespace LanvaNix.Services.Notifications
{
	public class PushTokenService : IPushTokenService, IDisposable
	{
		/// <summary>
		/// Every device that grants permission is subscribed to this single topic before its token
		/// is fetched.
		/// </summary>
		const string FirebaseTopic = "main";

		// The TaskCompletionSource is used to handle the result of the notification permission request in a non-blocking asynchronous way.
		TaskCompletionSource<bool> permissionTaskCompletionSource;

		protected FirebaseMessagingDelegate messagingDelegate;
		protected UserNotificationCenterDelegate notificationDelegate;
		protected readonly ISecureBlobCache secureCache;
		protected readonly AuthenticationService authService;

		#region IPushTokenService

		public virtual void Initialize(UIApplication application)
		{
			notificationDelegate = new UserNotificationCenterDelegate();
			UNUserNotificationCenter.Current.Delegate = notificationDelegate;
			InitializeIfNeeded();
		}

		/// <summary>
		/// The APNs token is kept on LastToken, so the next FCM registration can carry it forward,
		/// and it is handed to Firebase Messaging for mapping.
		/// </summary>
		public virtual void RegisteredForRemoteNotifications(UIApplication application, NSData deviceToken)
		{
			// Process the device token to convert it to a string
			var deviceTokenString = GetDeviceToken(deviceToken);
			LastToken ??= new PushNotificationToken();
			LastToken.ApnsToken = deviceTokenString;
			Messaging.SharedInstance.ApnsToken = deviceToken;
		}

		/// <summary>
		/// Writes each byte as two lower-case hex digits, so bytes 0x0A, 0xFF give "0aff". It
		/// returns an empty string if the conversion throws.
		/// </summary>
		protected virtual string GetDeviceToken(NSData deviceToken)
		{
			try
			{
				var deviceTokenBytes = deviceToken.ToArray();
				var hexStrings = deviceTokenBytes.Select(b => $"{b:x2}").ToArray();
				return string.Join(string.Empty, hexStrings);
			}
			catch (Exception)
			{
				Console.WriteLine("Failed to store SFMC device token in device logs");
			}
			return string.Empty;
		}

		/// <summary>
		/// Resolves to "PushNotificationToken", the single cache key under which the current token
		/// is stored.
		/// </summary>
		public virtual string TokenCacheKey => typeof(PushNotificationToken).Name;

		public PushNotificationToken LastToken { get; protected set; }

		public PushTokenService(ISecureBlobCache secureCache, AuthenticationService authService)
		{
			this.secureCache = secureCache ?? throw new ArgumentNullException(nameof(secureCache));
			this.authService = authService ?? throw new ArgumentNullException(nameof(authService));

			// Unregistering runs as one of the auth service's sign-out tasks, so signing out
			// clears the cached token.
			RegisterSignOutTasks();

			// Removing a handler that was never added does nothing, so this pairing leaves each
			// handler attached at most once.
			UnregisterAuthenticationEvents();
			RegisterAuthenticationEvents();
		}

		#endregion

		#region IDisposable

		public virtual void Dispose()
		{
			UnregisterAuthenticationEvents();
		}
		#endregion

		private void RegisterSignOutTasks()
		{
			// Use keys greater than max value of the LogOutDependentTask enum to avoid conflicts.
			authService.SignOutDependentTasks[5] = UnregisterTokenAsync;
		}

		/// <summary>
		/// These wrappers start the async work without awaiting it; SafeFireAndForget keeps
		/// exceptions from escaping to the caller.
		/// </summary>
		public virtual void InitializeIfNeeded() => InitializeIfNeededAsync().SafeFireAndForget();

		public virtual void RegisterToken(string pushToken) => RegisterTokenAsync(pushToken).SafeFireAndForget();

		public virtual void UnregisterToken() => UnregisterTokenAsync().SafeFireAndForget();

		/// <summary>
		/// The messaging delegate is attached whether or not permission was granted.
		/// </summary>
		protected virtual async Task InitializeIfNeededAsync()
		{
			var granted = await RequestNotificationPermissionIfNeededAsync();
			if (granted)
			{
				await RequestNotificationTokenAsync();
			}
			else
			{
				await UnregisterTokenAsync();
			}

			PlatformInitialize();
		}

		/// <summary>
		/// Token refreshes from Firebase call RegisterToken, which persists them through the same
		/// path as the first token.
		/// </summary>
		protected virtual void PlatformInitialize()
		{
			// Ensure SharedInstance is created on main thread
			MainThread.BeginInvokeOnMainThread(() =>
			{
				messagingDelegate = new FirebaseMessagingDelegate
				{
					TokenUpdated = RegisterToken
				};
				Messaging.SharedInstance.Delegate = messagingDelegate;
			});
		}

		/// <summary>
		/// Blank tokens are ignored. The new token is written to the cache before LastToken and the
		/// hooks are updated, so an exception from the cache skips those later steps and is only
		/// reported.
		/// </summary>
		protected virtual async Task RegisterTokenAsync(string pushToken)
		{
			try
			{
				if (!string.IsNullOrWhiteSpace(pushToken))
				{
					var token = new PushNotificationToken
					{
						Token = pushToken
					};
					token.ApnsToken = LastToken?.ApnsToken;
					token.CreationDate = DateTimeOffset.Now;

					await secureCache.InsertObject(TokenCacheKey, token);
					LastToken = token;
					await UpdatePushTokenAsync(true, token);
					DidRegisterToken(true);
				}
			}
			catch (Exception ex)
			{
				ex.ReportNonFatalException();
			}
		}

		/// <summary>
		/// The token is read before the key is invalidated, so the update hook still receives the
		/// token being removed. If the read throws, nothing is invalidated and the exception is
		/// reported.
		/// </summary>
		protected virtual async Task UnregisterTokenAsync()
		{
			try
			{
				var token = await secureCache.GetObject<PushNotificationToken>(TokenCacheKey);
				await secureCache.Invalidate(TokenCacheKey);
				LastToken = null;
				await UpdatePushTokenAsync(false, token);
				DidRegisterToken(false);
			}
			catch (Exception ex)
			{
				ex.ReportNonFatalException();
			}
		}

		protected virtual async Task RequestNotificationTokenAsync()
		{
			await Messaging.SharedInstance.SubscribeAsync(FirebaseTopic);
			var fcmToken = await Messaging.SharedInstance.FetchTokenAsync();
			RegisterToken(fcmToken);
		}

		/// <summary>
		/// Already-authorized devices resolve true without a prompt; otherwise the result is
		/// whatever the user chooses. Registration for remote notifications is requested in both
		/// cases, and it leads to the device-token callback.
		/// </summary>
		protected virtual Task<bool> RequestNotificationPermissionIfNeededAsync()
		{
			var tcs = new TaskCompletionSource<bool>();
			// The field only holds the latest request; the callbacks below complete the local tcs.
			permissionTaskCompletionSource = tcs;

			MainThread.BeginInvokeOnMainThread(() =>
			{
				UNUserNotificationCenter.Current.GetNotificationSettings(settings =>
				{
					if (settings.AuthorizationStatus == UNAuthorizationStatus.Authorized)
					{
						tcs.TrySetResult(true);
						return;
					}

					var authOptions = UNAuthorizationOptions.Badge | UNAuthorizationOptions.Sound | UNAuthorizationOptions.Alert;
					UNUserNotificationCenter.Current.RequestAuthorization(authOptions, (granted, error) =>
					{
						if (error is not null)
						{
							// A permission error is reported, but the granted flag is still used
							// as the result.
							error.ToException()?.ReportNonFatalException();
						}
						tcs.TrySetResult(granted);
					});
				});

				UIApplication.SharedApplication.RegisterForRemoteNotifications();
			});

			return tcs.Task;
		}

		/// <summary>
		/// The base version does nothing and completes at once; register is true for a new token
		/// and false for a removed one.
		/// </summary>
		protected virtual Task UpdatePushTokenAsync(bool register, PushNotificationToken token)
		{
			// Platform-specific code can override this method to handle update on their Push Notification Service backend.
			return Task.CompletedTask;
		}

		protected virtual void DidRegisterToken(bool register)
		{
			// Platform-specific code can override this method to handle post-registration or post-unregistration logic.
		}

		#region Account Registration

		protected virtual void RegisterAuthenticationEvents()
		{
			authService.AuthenticationSuccess += OnAuthenticationSuccess;
			authService.LogOutSuccess += OnLogOutSuccess;
		}

		protected virtual void UnregisterAuthenticationEvents()
		{
			authService.AuthenticationSuccess -= OnAuthenticationSuccess;
			authService.LogOutSuccess -= OnLogOutSuccess;
		}

		/// <summary>
		/// Each sign-in re-runs the permission and token flow, so the token is registered again for
		/// the signed-in user.
		/// </summary>
		protected virtual void OnAuthenticationSuccess(object sender, AuthenticationSuccessEventArgs e)
		{
			// Re-register the device token when the user signs in
			InitializeIfNeeded();
		}

		protected virtual void OnLogOutSuccess(object sender, LogOutSuccessEventArgs e)
		{
			// Optionally handle post-sign-out actions if required
		}

		#endregion
	}
}
