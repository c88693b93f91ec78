/*
 * Entry of RosteringPersona.PendingGuardians: a primary email and an optional listener id.
 */
namespace LanvaNix.Services.Models
{
	public class PendingGuardian
	{
		public string PrimaryEmail { get; set; }
		public int? PersonaListenerId { get; set; }
	}
}
