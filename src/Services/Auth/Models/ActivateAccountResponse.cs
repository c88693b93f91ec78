/*
 * The answer to an activation, which holds a token pair when it also starts a session.
 */
namespace LanvaNix.Services.Auth.Models
{
	public class ActivateAccountResponse : OAuthTokenResponse
	{

	}
}
