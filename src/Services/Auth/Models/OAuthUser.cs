namespace LanvaNix.Services.Auth.Models
{
	public class OAuthUser
	{
		public string Uuid { get; set; }
	}
}
