using System.Collections.Generic;

namespace LanvaNix.Services.Authentication
{
	public class UserPermission
	{
		public List<TeamPermission> TeamPermissions { get; set; }

		public List<OrganizationPermission> OrganizationPermissions { get; set; }
	}
}
