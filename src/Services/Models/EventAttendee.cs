namespace LanvaNix.Services.Models
{
	public class EventAttendee
	{
		public string Note { get; set; }
		public string Response { get; set; }
		public string Name { get; set; }
		public bool IsMyPersona { get; set; }
	}
}
