namespace LanvaNix.Services.Model
{
	public class Roster
	{
		public string Id { get; set; }
	}
}
