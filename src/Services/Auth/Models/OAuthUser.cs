/*
 * The signed-in user. Id keys personas, roles and the permission cache, and Uuid finds chat
 * channels.
 */
namespace LanvaNix.Services.Auth.Models
{
	public class OAuthUser
	{
		public int Id { get; set; }

		public string Email { get; set; }

		public string FirstName { get; set; }

		public string LastName { get; set; }

		public string Uuid { get; set; }
	}
}
