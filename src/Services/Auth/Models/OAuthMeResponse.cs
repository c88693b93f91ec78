/*
 * The answer to the signed-in-user call; sign-in fails when User is null.
 */
namespace LanvaNix.Services.Auth.Models
{
	public class OAuthMeResponse
	{
		public OAuthUser User { get; set; }
	}
}
