namespace LanvaNix.Services.Models
{
	public class EventAttendee
	{
		public string Note { get; set; }
		public string Response { get; set; }
		public string Name { get; set; }
		public bool IsMyPersona { get; set; }
		public string Id { get; set; }
		public string EventId { get; set; }
		public int PersonaId { get; set; }
		public string PrincipalId { get; set; }
		public Headshot Headshot { get; set; }
		public bool IsValidPersonaId => PersonaId > 0;
	}
}
