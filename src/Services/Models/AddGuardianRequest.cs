namespace LanvaNix.Services.Models
{
	[System.Text.Json.Serialization.JsonDerivedType(typeof(AddGuardianToRosterMember))]
	[System.Text.Json.Serialization.JsonDerivedType(typeof(AddGuardianToHouseHoldMemeber))]
	public class AddGuardianRequest
	{

	}
}
