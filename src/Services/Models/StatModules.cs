namespace LanvaNix.Services.Models
{
	public class StatModules
	{

		public string Id { get; set; }
	}
}
