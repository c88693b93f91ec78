/*
 * A team with its sport id and its seasons.
 */
using System.Collections.Generic;

namespace LanvaNix.Services.Models
{
	public class TeamInfo
	{
		public int SportId { get; set; }
		public int Id { get; set; }
		public string Name { get; set; }
		public IEnumerable<Season> Seasons { get; set; }
	}
}
