/*
 * A refresh-grant request that trades the stored refresh token for a new token pair.
 */
namespace LanvaNix.Services.Auth.Models
{
	public class RefreshTokenRequest
	{
		public GrantType GrantType { get; set; }

		public string RefreshToken { get; set; }

		public string ClientId { get; set; }

		public string ClientSecret { get; set; }
	}
}
