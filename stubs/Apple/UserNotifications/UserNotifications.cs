// Stands in for UserNotifications: the notification centre keeps the app's authorization (granted when asked)
// and hands delivered notifications and the user's responses to its delegate.
using Foundation;

namespace UserNotifications
{
	public enum UNAuthorizationStatus : long
	{
		NotDetermined = 0,
		Denied,
		Authorized,
		Provisional,
		Ephemeral,
	}

	[Flags]
	public enum UNAuthorizationOptions : ulong
	{
		None = 0,
		Badge = 1 << 0,
		Sound = 1 << 1,
		Alert = 1 << 2,
		CarPlay = 1 << 3,
		CriticalAlert = 1 << 4,
		ProvidesAppNotificationSettings = 1 << 5,
		Provisional = 1 << 6,
	}

	[Flags]
	public enum UNNotificationPresentationOptions : ulong
	{
		None = 0,
		Badge = 1 << 0,
		Sound = 1 << 1,
		Alert = 1 << 2,
		List = 1 << 3,
		Banner = 1 << 4,
	}

	public class UNNotificationSettings : NSObject
	{
		internal UNNotificationSettings(UNAuthorizationStatus status)
		{
			AuthorizationStatus = status;
		}

		public UNAuthorizationStatus AuthorizationStatus { get; }
	}

	public class UNNotificationContent : NSObject
	{
		public string Title { get; protected set; }
		public string Body { get; protected set; }
		public NSDictionary UserInfo { get; protected set; } = new NSDictionary();
	}

	public class UNMutableNotificationContent : UNNotificationContent
	{
		public new string Title { get => base.Title; set => base.Title = value; }
		public new string Body { get => base.Body; set => base.Body = value; }
		public new NSDictionary UserInfo { get => base.UserInfo; set => base.UserInfo = value ?? new NSDictionary(); }
	}

	public class UNNotificationTrigger : NSObject
	{
	}

	public class UNNotificationRequest : NSObject
	{
		UNNotificationRequest(string identifier, UNNotificationContent content, UNNotificationTrigger trigger)
		{
			Identifier = identifier;
			Content = content;
			Trigger = trigger;
		}

		public static UNNotificationRequest FromIdentifier(string identifier, UNNotificationContent content, UNNotificationTrigger trigger) =>
			new UNNotificationRequest(identifier, content, trigger);

		public string Identifier { get; }
		public UNNotificationContent Content { get; }
		public UNNotificationTrigger Trigger { get; }
	}

	public class UNNotification : NSObject
	{
		internal UNNotification(UNNotificationRequest request)
		{
			Request = request;
			Date = NSDate.Now;
		}

		public UNNotificationRequest Request { get; }
		public NSDate Date { get; }
	}

	public class UNNotificationResponse : NSObject
	{
		public const string DefaultActionIdentifier = "com.apple.UNNotificationDefaultActionIdentifier";

		internal UNNotificationResponse(UNNotification notification, string actionIdentifier)
		{
			Notification = notification;
			ActionIdentifier = actionIdentifier;
		}

		public UNNotification Notification { get; }
		public string ActionIdentifier { get; }
	}

	public class UNUserNotificationCenterDelegate : NSObject
	{
		public virtual void WillPresentNotification(UNUserNotificationCenter center, UNNotification notification, Action<UNNotificationPresentationOptions> completionHandler)
		{
			completionHandler?.Invoke(UNNotificationPresentationOptions.None);
		}

		public virtual void DidReceiveNotificationResponse(UNUserNotificationCenter center, UNNotificationResponse response, Action completionHandler)
		{
			completionHandler?.Invoke();
		}
	}

	public class UNUserNotificationCenter : NSObject
	{
		readonly List<UNNotification> delivered = new();
		UNAuthorizationStatus status;

		UNUserNotificationCenter()
		{
		}

		public static UNUserNotificationCenter Current { get; } = new UNUserNotificationCenter();

		public UNUserNotificationCenterDelegate Delegate { get; set; }

		/// <summary>
		/// The handler runs synchronously on the caller's thread, whereas the system calls it later
		/// on a background queue.
		/// </summary>
		public void GetNotificationSettings(Action<UNNotificationSettings> completionHandler) => completionHandler?.Invoke(new UNNotificationSettings(status));

		// The user allows notifications when asked.
		public void RequestAuthorization(UNAuthorizationOptions options, Action<bool, NSError> completionHandler)
		{
			status = UNAuthorizationStatus.Authorized;
			completionHandler?.Invoke(true, null);
		}

		// A notification arriving while the app runs: the delegate decides how it is presented; it is then delivered.
		public void AddNotificationRequest(UNNotificationRequest request, Action<NSError> withCompletionHandler)
		{
			// The trigger is ignored, so the notification arrives at once, where the system would
			// wait for the trigger to fire.
			var notification = new UNNotification(request);
			var presentation = UNNotificationPresentationOptions.None;
			if (Delegate != null)
			{
				// Only options the delegate hands back before this call returns count, and a
				// handler called later has no effect, whereas the system waits for it.
				Delegate.WillPresentNotification(this, notification, options => presentation = options);
			}
			if (presentation != UNNotificationPresentationOptions.None)
			{
				lock (delivered)
				{
					delivered.Add(notification);
				}
			}
			withCompletionHandler?.Invoke(null);
		}

		public void GetDeliveredNotifications(Action<UNNotification[]> completionHandler)
		{
			lock (delivered)
			{
				completionHandler?.Invoke(delivered.ToArray());
			}
		}

		// The user tapping a delivered notification: the delegate receives the response.
		public void Open(UNNotification notification)
		{
			lock (delivered)
			{
				delivered.Remove(notification);
			}
			Delegate?.DidReceiveNotificationResponse(this, new UNNotificationResponse(notification, UNNotificationResponse.DefaultActionIdentifier), () => { });
		}
	}
}
