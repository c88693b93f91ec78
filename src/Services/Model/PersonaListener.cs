namespace LanvaNix.Services.Model
{
	public class PersonaListener
	{
		public string ListeneeEmailAddress { get; set; }
		public int Id { get; set; }
		public string Status { get; set; }
	}
}
