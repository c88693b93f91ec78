/*
 * Wraps Firebase user state: sign-in with a custom JWT, sign-out, current-user queries, an
 * AuthChanged event, and WaitUntilAuthenticated for callers that must await a signed-in user.
 */
using System.Threading.Tasks;

namespace LanvaNix.Services.Firebase
{
	public delegate void FirebaseAuthChangedHandler(object sender, FirebaseUserEventArgs e);

	public interface IFirebaseAuth
	{
		event FirebaseAuthChangedHandler AuthChanged;

		void Initialize();

		Task<bool> IsAuthenticatedAsync();

		Task<FirebaseUser> GetCurrentUserAsync();

		Task<FirebaseUser> SignInWithCustomTokenAsync(string firebaseJwtToken);

		Task WaitUntilAuthenticated();

		Task SignOutAsync();
	}
}
