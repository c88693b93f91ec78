using System.Collections.Generic;
namespace LanvaNix.Services.Models
{
	public class Stat
	{
		public string StatModuleId { get; set; }
		public string PlayerId { get; set; }
		public Dictionary<string, decimal> Values { get; set; }
	}
}
