/*
 * Body carrying a team's new avatar image as a single string Value.
 */
namespace LanvaNix.Services.Models
{
	public class UpdateTeamAvatarImageRequest
	{
		public string Value { get; set; }
	}
}
