namespace LanvaNix.Services.Models
{
	public class AddGuardianToRosterMember : AddGuardianRequest
	{
		public string Email { get; set; }
		public string RosterPersonaId { get; set; }
		public string PersonaId { get; set; }
		public string TeamId { get; set; }
	}
}
