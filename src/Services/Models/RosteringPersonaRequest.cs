using LanvaNix.Features.CreateOrganization.Models;
using System.Collections.Generic;

namespace LanvaNix.Services.Models
{
	public class RosteringPersonaRequest
	{
		public string JerseyNumber { get; set; }
		public List<string> Positions { get; set; }
		public string TeamPermission { get; set; }
		public string RosterRole { get; set; }
		public RosterInvitation Invitation { get; set; }
		public string Name { get; set; }
		public List<ExtendedAttribute> ExtendedAttributes { get; set; }
		public string RosterId { get; set; }
		public int? PersonaId { get; set; }
	}
}
