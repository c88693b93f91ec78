namespace LanvaNix.Services.Models
{
	public class ExtendedAttributes
	{
		public string Uniform { get; set; }
		public string PrivateNotes { get; set; }
		public int ArrivalTime { get; set; }
		public string Name { get; set; }
		public string PrimaryColor { get; set; }
	}
}
