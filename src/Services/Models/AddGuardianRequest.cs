namespace LanvaNix.Services.Models
{
	public class AddGuardianRequest
	{

	}
}
