namespace LanvaNix.Features.CreateOrganization.Models
{
	public class RosterInvitation
	{
		public string EmailAddress { get; set; }
	}
}
