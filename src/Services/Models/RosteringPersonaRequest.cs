using LanvaNix.Features.CreateOrganization.Models;
using System.Collections.Generic;

namespace LanvaNix.Services.Models
{
	// Refit sends a body as its declared type: these let the roster persona's or the avatar request's own members travel.
	[System.Text.Json.Serialization.JsonDerivedType(typeof(RosterPersona))]
	[System.Text.Json.Serialization.JsonDerivedType(typeof(UpdateRosterAvatarImageRequest))]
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
