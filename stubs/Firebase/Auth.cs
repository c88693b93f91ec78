// Stands in for Firebase.Auth: signs in with a custom token (the user's uid read from the token's "uid" claim, not verified),
// keeps the signed-in user for the whole process, tells state listeners, and makes ID tokens for the user.
using System.Text;
using System.Text.Json;
using Foundation;

namespace Firebase.Auth
{
	public class Auth : NSObject
	{
		readonly object gate = new();
		readonly List<AuthStateListener> listeners = new();

		public static Auth DefaultInstance { get; } = new Auth();

		public User CurrentUser { get; private set; }

		public NSObject AddAuthStateDidChangeListener(Action<Auth, User> listener)
		{
			ArgumentNullException.ThrowIfNull(listener);
			var handle = new AuthStateListener(listener);
			User user;
			lock (gate)
			{
				listeners.Add(handle);
				user = CurrentUser;
			}
			// A new listener is told the current state at once.
			listener(this, user);
			return handle;
		}

		public void RemoveAuthStateDidChangeListener(NSObject listenerHandle)
		{
			lock (gate)
			{
				listeners.Remove(listenerHandle as AuthStateListener);
			}
		}

		public Task<AuthDataResult> SignInWithCustomTokenAsync(string token)
		{
			var uid = ReadUid(token);
			if (string.IsNullOrEmpty(uid))
			{
				return Task.FromException<AuthDataResult>(new InvalidOperationException("The custom token format is incorrect."));
			}
			var user = new User(uid);
			SetUser(user);
			return Task.FromResult(new AuthDataResult(user));
		}

		public bool SignOut(out NSError error)
		{
			error = null;
			SetUser(null);
			return true;
		}

		void SetUser(User user)
		{
			AuthStateListener[] toTell;
			lock (gate)
			{
				var changed = CurrentUser?.Uid != user?.Uid;
				CurrentUser = user;
				toTell = changed ? listeners.ToArray() : Array.Empty<AuthStateListener>();
			}
			foreach (var listener in toTell)
			{
				listener.Callback(this, user);
			}
		}

		// A custom token is a JWT; its payload (second part, base64url JSON) carries the uid.
		static string ReadUid(string token)
		{
			var parts = token?.Split('.');
			if (parts == null || parts.Length < 2)
			{
				return null;
			}
			try
			{
				using var payload = JsonDocument.Parse(Base64Url.Decode(parts[1]));
				return payload.RootElement.ValueKind == JsonValueKind.Object
					&& payload.RootElement.TryGetProperty("uid", out var uid)
					&& uid.ValueKind == JsonValueKind.String ? uid.GetString() : null;
			}
			catch (Exception e) when (e is FormatException or JsonException)
			{
				return null;
			}
		}

		sealed class AuthStateListener : NSObject
		{
			public AuthStateListener(Action<Auth, User> callback) => Callback = callback;

			public Action<Auth, User> Callback { get; }
		}
	}

	public class AuthDataResult : NSObject
	{
		internal AuthDataResult(User user) => User = user;

		public User User { get; }
	}

	public class User : NSObject
	{
		internal User(string uid) => Uid = uid;

		public string Uid { get; }

		public string ProviderId => "firebase";

		public string DisplayName { get; internal set; }

		public string Email { get; internal set; }

		// An unsigned ID token naming the user, valid for an hour from now.
		public Task<string> GetIdTokenAsync()
		{
			var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			var header = JsonSerializer.Serialize(new Dictionary<string, object> { ["alg"] = "none", ["typ"] = "JWT" });
			var payload = JsonSerializer.Serialize(new Dictionary<string, object>
			{
				["sub"] = Uid,
				["user_id"] = Uid,
				["iat"] = now,
				["exp"] = now + 3600,
			});
			return Task.FromResult(Base64Url.Encode(header) + "." + Base64Url.Encode(payload) + ".");
		}
	}

	static class Base64Url
	{
		public static string Encode(string text) =>
			Convert.ToBase64String(Encoding.UTF8.GetBytes(text)).TrimEnd('=').Replace('+', '-').Replace('/', '_');

		public static string Decode(string part)
		{
			var s = part.Replace('-', '+').Replace('_', '/');
			s = s.PadRight(s.Length + (4 - s.Length % 4) % 4, '=');
			return Encoding.UTF8.GetString(Convert.FromBase64String(s));
		}
	}
}
