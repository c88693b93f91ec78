/*
 * An OAuth token pair with its type, lifetime and creation time, cached as the session.
 */
namespace LanvaNix.Services.Auth.Models
{
	public class OAuthTokenResponse
	{
		public string AccessToken { get; set; }

		public string RefreshToken { get; set; }

		public string TokenType { get; set; }

		public long ExpiresIn { get; set; }

		public long CreatedAt { get; set; }
	}
}
