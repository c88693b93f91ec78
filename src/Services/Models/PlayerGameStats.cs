namespace LanvaNix.Services.Models
{
	public class PlayerGameStats
	{
		public string StatModuleId { get; set; }
	}
}
