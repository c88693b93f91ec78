/*
 * Gets access tokens from the OAuth service. All four methods post to the same /oauth/token path
 * and differ only in the body type, which picks the grant: credentials, a refresh token, a push
 * device token or a magic link.
 */
using LanvaNix.Services.Auth.Models;
using System.Threading.Tasks;
using Refit;

namespace LanvaNix.Services.Auth
{
	/// <summary>
	/// Because every method shares one route, a new sign-in flow is added as a new request body
	/// type rather than a new path.
	/// </summary>
	public interface IOAuthRefitService
	{
		/// <summary>
		/// Sign In an existing user, or create a new user
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		[Post("/oauth/token")]
		Task<OAuthTokenResponse> GetAccessTokenAsync([Body] OAuthTokenRequest request);

		/// <summary>
		/// Refreshes the Access Token when it's expired, so the user stays signed in
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		[Post("/oauth/token")]
		Task<OAuthTokenResponse> RefreshTokenAsync([Body] RefreshTokenRequest request);

		/// <summary>
		/// Sign In the user with a Push Device Token
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		[Post("/oauth/token")]
		Task<OAuthTokenResponse> DeviceTokenSignInAsync([Body] DeviceTokenRequest request);

		/// <summary>
		/// Sign in user with magic Link
		/// </summary>
		/// <param name="request">Device Token Request with User_Id</param>
		/// <returns></returns>
		[Post("/oauth/token")]
		Task<OAuthTokenResponse> MagicLinkSignInAsync([Body] MagicLinkTokenRequest request);
	}
}
