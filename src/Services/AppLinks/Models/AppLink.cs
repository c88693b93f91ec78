namespace LanvaNix.Services.AppLinks.Models
{
	public class AppLink
	{

	}
}
