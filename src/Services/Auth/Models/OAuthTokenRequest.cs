/*
 * A password-grant token request: the email as Username, the password, and the app's client
 * credentials.
 */
namespace LanvaNix.Services.Auth.Models
{
	public class OAuthTokenRequest
	{
		public GrantType GrantType { get; set; }

		public string Username { get; set; }

		public string Password { get; set; }

		public string ClientId { get; set; }

		public string ClientSecret { get; set; }
	}
}
