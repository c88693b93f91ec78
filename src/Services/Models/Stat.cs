namespace LanvaNix.Services.Models
{
	public class Stat
	{
		public string StatModuleId { get; set; }
	}
}
