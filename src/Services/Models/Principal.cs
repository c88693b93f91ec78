/*
 * Owner attached to series events (SerieEvent, SerieEventRequest): its id, type, team and extended
 * attributes.
 */
using LanvaNix.Services.Model;
namespace LanvaNix.Services.Models
{
	public class Principal
	{
		public ExtendedAttributes ExtendedAttributes { get; set; }
		public string id { get; set; }
		public string Type { get; set; }
		public TSTeam Team { get; set; }
	}
}
