/*
 * Reaches the user service for the signed-in user's profile, role assignments and preferences, and
 * for a Firebase JWT. It also handles account activation, magic-link requests, user-status lookup
 * and account creation. Those last four send auth-timestamp and auth-key headers, plus an
 * auth-client-id header that defaults to UsersApiConstants.ClientId; the other calls declare no
 * such headers. The Firebase JWT is the same kind of token that
 * IFirebaseAuth.SignInWithCustomTokenAsync takes. GetRoleAssignmentsAsync is the role-assignments
 * call that the teams service's obsolete admin-teams method points callers to.
 */
using LanvaNix.Services.Auth.Models;
using LanvaNix.Services.Model;
using LanvaNix.Services.Models;
using System.Collections.Generic;
using System.Threading.Tasks;
using Refit;

namespace LanvaNix.Services.Auth
{
	/// <summary>
	/// A call that leaves out clientId sends the constant's value. Passing another id changes only
	/// that header; the timestamp and key still come from the caller.
	/// </summary>
	public interface IOAuthUserRefitService
	{
		/// <summary>
		/// Request Firebase JWT Token for logged in user
		/// </summary>
		/// <returns></returns>
		[Post("/firebase/auth")]
		Task<FirebaseTokenResponse> RequestFirebaseTokenAsync();

		/// <summary>
		/// Get OAuth User
		/// </summary>
		/// <returns></returns>
		[Get("/oauth/me")]
		Task<OAuthMeResponse> GetUserAsync();

		/// <summary>
		/// Activate account by user
		/// </summary>
		/// <param name="token">Token</param>
		/// <param name="timestamp">Timestamp</param>
		/// <param name="authKey">Auth Key</param>
		/// <param name="clientId">Client ID</param>
		/// <returns></returns>
		[Get("/account/mobile_activate/{token}")]
		Task<ActivateAccountResponse> ActivateAccount([AliasAs("token")] string token, [Header("auth-timestamp")] string timestamp, [Header("auth-key")] string authKey, [Header("auth-client-id")] string clientId = UsersApiConstants.ClientId);

		/// <summary>
		/// Request a Magic Link
		/// </summary>
		[Post("/magic_links")]
		Task<object> RequestMagicLinkAsync([AliasAs("email")] string email, [Header("auth-timestamp")] string timestamp, [Header("auth-key")] string authKey, [Header("auth-client-id")] string clientId = UsersApiConstants.ClientId);

		/// <summary>
		/// Get user's role assignments
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		[Get("/users/{user_id}/role_assignments")]
		Task<BaseResponse<List<OAuthRoleAssignment>>> GetRoleAssignmentsAsync([AliasAs("user_id")] int id);

		/// <summary>
		/// Get basic user info from email
		/// </summary>
		[Get("/users/status")]
		Task<UserStatus> GetUserStatus([AliasAs("email")] string email, [Header("auth-timestamp")] string timestamp, [Header("auth-key")] string authKey, [Header("auth-client-id")] string clientId = UsersApiConstants.ClientId);

		/// <summary>
		/// Create Account
		/// </summary>
		[Post("/users.json")]
		Task<CreateAccountResponse> CreateAccount([Body] CreateUserAccountRequest user, [Header("auth-timestamp")] string timestamp, [Header("auth-key")] string authKey, [Header("auth-client-id")] string clientId = UsersApiConstants.ClientId);

		/// <summary>
		/// Update Notification Preferences
		/// </summary>
		/// <returns></returns>
		[Put("/user_preferences")]
		Task<UserPreference> UpdateUserPreferencesAsync([Body] UserPreferenceRequest userPreferenceRequest);

		/// <summary>
		/// Get User Preferences
		/// </summary>
		/// <returns></returns>
		[Get("/user_preferences")]
		Task<BaseResponse<List<UserPreference>>> GetUserPreferencesAsync();

	}
}
