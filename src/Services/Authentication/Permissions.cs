/*
 * What a role assignment lets the user do on one team or one organization.
 */
namespace LanvaNix.Services.Authentication
{
	public class TeamPermission
	{
		public string TeamId { get; set; }

		public bool IsAdmin { get; set; }

		public bool CreateAndEditGamesAllowed { get; set; }

		public bool ScoreGamesAllowed { get; set; }
	}

	public class OrganizationPermission
	{
		public string OrgId { get; set; }

		public bool IsAdmin { get; set; }
	}
}
