/*
 * One persona's RSVP response and note for a team's event, with every id kept as a string.
 */
namespace LanvaNix.Services.Models
{
	public class RsvpRequest
	{
		public string PersonaId { get; set; }
		public string Note { get; set; }
		public string Response { get; set; }
		public string EventId { get; set; }
		public string TeamId { get; set; }
	}
}
