/*
 * A team season with its subseasons; Current flags the present season, and SeasonTeamId is kept
 * apart from Id.
 */
using System.Collections.Generic;

namespace LanvaNix.Services.Models
{
	public class Season
	{
		public bool Current { get; set; }
		public IEnumerable<Subseason> Subseasons { get; set; }
		public int SeasonTeamId { get; set; }
		public int Id { get; set; }
		public string Name { get; set; }
	}
}
