using LanvaNix.Services.Model;
using System.Collections.Generic;
namespace LanvaNix.Services.Models
{
	public class RosterPersona
	{
		public int PersonaId { get; set; }
		public string RosterRole { get; set; }
		public string Id { get; set; }
		public string RosterId { get; set; }
		public string TeamPermission { get; set; }
		public string Name { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string JerseyNumber { get; set; }
		public Headshot Headshot { get; set; }
		public List<string> Positions { get; set; }
		public List<ExtendedAttribute> ExtendedAttributes { get; set; }
		public TSTeam Team { get; set; }
	}
}
