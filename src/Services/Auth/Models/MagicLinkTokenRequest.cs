/*
 * The body of a magic-link sign-in: the link's token plus the app's client credentials.
 */
namespace LanvaNix.Services.Auth.Models
{
	public class MagicLinkTokenRequest
	{
		public string Token { get; set; }

		public string ClientId { get; set; }

		public string ClientSecret { get; set; }
	}
}
