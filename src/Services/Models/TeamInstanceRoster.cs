/*
 * A team instance's roster as a list of RosterPersona players.
 */
using System.Collections.Generic;

namespace LanvaNix.Services.Models
{
	public class TeamInstanceRoster
	{
		public List<RosterPersona> RosterPlayers { get; set; }
	}
}
