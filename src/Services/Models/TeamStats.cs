/*
 * Stat lists for the current team and for its opponent.
 */
using System.Collections.Generic;
namespace LanvaNix.Services.Models
{
	public class TeamStats
	{

		public List<Stat> CurrentTeamStats { get; set; }
		public List<Stat> OpponentStats { get; set; }
	}
}
