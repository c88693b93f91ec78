/*
 * The app's authentication service: the OAuth session of AuthenticationService plus a Firebase
 * session for chat and push. Once the OAuth user is known it asks the user service for a Firebase
 * custom token and signs in to Firebase with it; signing out drops the push token and signs out of
 * Firebase.
 */
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;
using LanvaNix.Services.Auth;
using LanvaNix.Services.Auth.Models;
using LanvaNix.Services.Firebase;
using LanvaNix.Services.Notifications;

namespace LanvaNix.Services.Authentication
{
	public class FirebaseAuthService : AuthenticationService
	{
		protected IFirebaseAuth FirebaseAuth { get; }

		public FirebaseAuthService(OAuthRefitProviderService oAuthProvider, SEUserPersonaRefitProviderService personaProvider, ISecureBlobCache secureCache, IFirebaseAuth firebaseAuth)
			: base(oAuthProvider, personaProvider, secureCache)
		{
			FirebaseAuth = firebaseAuth ?? throw new ArgumentNullException(nameof(firebaseAuth));

			// The push service replaces this task with its own unregistration once it exists.
			SignOutDependentTasks[(int)AuthSignOutTaskKey.InvalidatePushTokenKey] = InvalidatePushTokenAsync;
			SignOutDependentTasks[(int)AuthSignOutTaskKey.InvalidateFirebaseKey] = SignOutOfFirebaseAsync;
		}

		protected override async Task OnUserAuthenticatedAsync(OAuthUser user)
		{
			var response = await OAuthProvider.RequestFirebaseTokenAsync();
			if (string.IsNullOrEmpty(response?.Token))
			{
				throw new UnauthorizedAccessException("No Firebase token for the signed-in user.");
			}

			await FirebaseAuth.SignInWithCustomTokenAsync(response.Token);
		}

		protected virtual Task SignOutOfFirebaseAsync()
		{
			return FirebaseAuth.SignOutAsync();
		}

		protected virtual async Task InvalidatePushTokenAsync()
		{
			await SecureCache.Invalidate(typeof(PushNotificationToken).Name);
		}
	}
}
