using LanvaNix.Services.Models;
namespace LanvaNix.Services.Model
{
	public class PersonaListener
	{
		public string ListeneeEmailAddress { get; set; }
		public int Id { get; set; }
		public string Status { get; set; }
		public Persona User { get; set; }
		public EmailAddress EmailAddress { get; set; }
	}
}
