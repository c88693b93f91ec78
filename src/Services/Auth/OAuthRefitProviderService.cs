/*
 * Calls the user service (OAuth tokens, the signed-in user, role assignments, Firebase token and the
 * account calls) and answers null when a call fails, like the other refit providers.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using LanvaNix.Services.Auth.Models;

namespace LanvaNix.Services.Auth
{
	/// <summary>
	/// Each method wraps one Refit call in GetHttpRequestResultAsync from the base class, so a
	/// failure comes back as a null result rather than an exception.
	/// </summary>
	public class OAuthRefitProviderService : BaseRefitProviderService
	{
		/// <summary>
		/// oAuthApi serves the token grants and the magic-link sign-in. userApi serves the user,
		/// roles, Firebase token and account calls.
		/// </summary>
		protected IOAuthRefitService oAuthApi;
		protected IOAuthUserRefitService userApi;

		/// <summary>
		/// Both APIs are stored without null checks.
		/// </summary>
		public OAuthRefitProviderService(IOAuthRefitService oAuthApi, IOAuthUserRefitService userApi)
		{
			this.oAuthApi = oAuthApi;
			this.userApi = userApi;
		}

		public virtual Task<OAuthTokenResponse> GetAccessTokenAsync(OAuthTokenRequest request)
		{
			return GetHttpRequestResultAsync(() => oAuthApi.GetAccessTokenAsync(request));
		}

		public virtual Task<OAuthTokenResponse> RefreshTokenAsync(RefreshTokenRequest request)
		{
			return GetHttpRequestResultAsync(() => oAuthApi.RefreshTokenAsync(request));
		}

		public virtual Task<OAuthTokenResponse> MagicLinkSignInAsync(MagicLinkTokenRequest request)
		{
			return GetHttpRequestResultAsync(() => oAuthApi.MagicLinkSignInAsync(request));
		}

		public virtual Task<OAuthMeResponse> GetUserAsync()
		{
			return GetHttpRequestResultAsync(() => userApi.GetUserAsync());
		}

		public virtual Task<FirebaseTokenResponse> RequestFirebaseTokenAsync()
		{
			return GetHttpRequestResultAsync(() => userApi.RequestFirebaseTokenAsync());
		}

		public virtual async Task<List<OAuthRoleAssignment>> GetRoleAssignmentsAsync(int userId)
		{
			// Role assignments come wrapped in a response object. Result is unwrapped here, and a
			// failed call gives null.
			var response = await GetHttpRequestResultAsync(() => userApi.GetRoleAssignmentsAsync(userId));
			return response?.Result;
		}

		/// <summary>
		/// Timestamp and authKey are passed through as given. AuthenticationService passes a fresh
		/// pair from CreateAuthKey for each call.
		/// </summary>
		public virtual Task<ActivateAccountResponse> ActivateAccountAsync(string token, string timestamp, string authKey)
		{
			return GetHttpRequestResultAsync(() => userApi.ActivateAccount(token, timestamp, authKey));
		}

		public virtual Task<object> RequestMagicLinkAsync(string email, string timestamp, string authKey)
		{
			// The answer body is untyped; AuthenticationService only awaits it.
			return GetHttpRequestResultAsync(() => userApi.RequestMagicLinkAsync(email, timestamp, authKey));
		}

		public virtual Task<UserStatus> GetUserStatusAsync(string email, string timestamp, string authKey)
		{
			return GetHttpRequestResultAsync(() => userApi.GetUserStatus(email, timestamp, authKey));
		}

		public virtual Task<CreateAccountResponse> CreateAccountAsync(CreateUserAccountRequest request, string timestamp, string authKey)
		{
			return GetHttpRequestResultAsync(() => userApi.CreateAccount(request, timestamp, authKey));
		}
	}
}
