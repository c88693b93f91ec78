namespace LanvaNix.Services.Auth.Models
{
	public class FirebaseTokenResponse
	{

	}
}
