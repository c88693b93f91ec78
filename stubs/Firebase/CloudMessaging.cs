// Stands in for Firebase.CloudMessaging: hands out one registration token for this app install (made on first need),
// keeps the APNs token and the subscribed topics, and tells the delegate of the token.
using System.Security.Cryptography;
using Foundation;

namespace Firebase.CloudMessaging
{
	public class Messaging : NSObject
	{
		readonly object gate = new();
		readonly HashSet<string> topics = new();
		MessagingDelegate messagingDelegate;
		string fcmToken;

		public static Messaging SharedInstance { get; } = new Messaging();

		public NSData ApnsToken { get; set; }

		public string FcmToken
		{
			get
			{
				lock (gate)
				{
					return fcmToken;
				}
			}
		}

		public IReadOnlyCollection<string> SubscribedTopics
		{
			get
			{
				lock (gate)
				{
					return topics.ToArray();
				}
			}
		}

		// A delegate set while a token exists is told of it at once.
		public MessagingDelegate Delegate
		{
			get => messagingDelegate;
			set
			{
				messagingDelegate = value;
				var token = FcmToken;
				if (value != null && token != null)
				{
					value.DidReceiveRegistrationToken(this, token);
				}
			}
		}

		public Task<string> FetchTokenAsync()
		{
			bool isNew;
			string token;
			lock (gate)
			{
				isNew = fcmToken == null;
				fcmToken ??= NewToken();
				token = fcmToken;
			}
			if (isNew)
			{
				messagingDelegate?.DidReceiveRegistrationToken(this, token);
			}
			return Task.FromResult(token);
		}

		public Task DeleteTokenAsync()
		{
			lock (gate)
			{
				fcmToken = null;
			}
			return Task.CompletedTask;
		}

		public Task SubscribeAsync(string topic)
		{
			ArgumentException.ThrowIfNullOrEmpty(topic);
			lock (gate)
			{
				topics.Add(topic);
			}
			return Task.CompletedTask;
		}

		public Task UnsubscribeAsync(string topic)
		{
			lock (gate)
			{
				topics.Remove(topic);
			}
			return Task.CompletedTask;
		}

		static string NewToken()
		{
			var id = Convert.ToBase64String(RandomNumberGenerator.GetBytes(16)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
			var key = Convert.ToBase64String(RandomNumberGenerator.GetBytes(105)).Replace('+', '-').Replace('/', '_');
			return id + ":" + key;
		}
	}

	public abstract class MessagingDelegate : NSObject
	{
		public virtual void DidReceiveRegistrationToken(Messaging messaging, string fcmToken)
		{
		}
	}
}
