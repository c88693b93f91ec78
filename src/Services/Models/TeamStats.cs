namespace LanvaNix.Services.Models
{
	public class TeamStats
	{

	}
}
