using System.Collections.Generic;

namespace LanvaNix.Services.Authentication
{
	public class UserPermission
	{
		public List<TeamPermission> TeamPermissions { get; set; }
		public List<OrganizationPermission> OrganizationPermissions { get; set; }
	}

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
