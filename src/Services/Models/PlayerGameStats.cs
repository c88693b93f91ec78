namespace LanvaNix.Services.Models
{
	public class PlayerGameStats
	{
		public string StatModuleId { get; set; }
		public List<Result> Results { get; set; }
	}
}
