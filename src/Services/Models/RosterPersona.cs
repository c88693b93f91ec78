/*
 * A roster member as listed in TeamInstanceRoster.RosterPlayers: the RosteringPersonaRequest
 * fields plus id, names, headshot, team and originator.
 */
using LanvaNix.Services.Model;
using System.Collections.Generic;
namespace LanvaNix.Services.Models
{
	public class RosterPersona : RosteringPersonaRequest
	{
		public string Id { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public Headshot Headshot { get; set; }
		public TSTeam Team { get; set; }
		public string OriginatorId { get; set; }
	}
}
