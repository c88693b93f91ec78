/*
 * One game's stat values by key, with its Event and the abbreviation of the opponent team.
 */
using System.Collections.Generic;
namespace LanvaNix.Services.Models
{
	public class Result
	{

		public Dictionary<string, object> Values { get; set; }
		public Event Event { get; set; }
		public OpponentTeam OpponentTeam { get; set; }
	}

	public class OpponentTeam
	{
		public string Abbrev { get; set; }
	}
}
