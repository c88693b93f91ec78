using Firebase.CloudMessaging;
using UIKit;
using UserNotifications;

namespace LanvaNix.Services.Notifications
{
	public class FirebaseMessagingDelegate : MessagingDelegate
	{
		// Public property to hold the TokenUpdated delegate
		public RegistrationTokenUpdated TokenUpdated { get; set; }

		// Override the DidReceiveRegistrationToken method
		public override void DidReceiveRegistrationToken(Messaging messaging, string fcmToken)
		{
			// Invoke the TokenUpdated delegate if it is not null
			TokenUpdated?.Invoke(fcmToken);
		}

		// Define the RegistrationTokenUpdated delegate
		public delegate void RegistrationTokenUpdated(string fcmToken);
	}
}
