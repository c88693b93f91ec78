namespace LanvaNix.Services.Models
{
	public class StatModules
	{

	}
}
