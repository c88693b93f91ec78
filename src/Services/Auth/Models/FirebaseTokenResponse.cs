/*
 * A Firebase token that the user service issues for the signed-in user.
 */
namespace LanvaNix.Services.Auth.Models
{
	public class FirebaseTokenResponse
	{
		public string Token { get; set; }
	}
}
