namespace LanvaNix.Services.Models
{
	public class AddGuardianToHouseHoldMemeber : AddGuardianRequest
	{
		public string Email { get; set; }
		public string PersonaId { get; set; }
	}
}
