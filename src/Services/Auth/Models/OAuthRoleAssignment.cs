/*
 * One role on a team or organization. ResourceId is untyped, and permissions group by its string
 * form.
 */
namespace LanvaNix.Services.Auth.Models
{
	public class OAuthRoleAssignment
	{
		public string RoleName { get; set; }

		public bool IsAdmin { get; set; }

		public string ResourceType { get; set; }

		public object ResourceId { get; set; }

		public string TeamId { get; set; }
	}
}
