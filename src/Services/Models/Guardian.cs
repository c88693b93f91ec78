namespace LanvaNix.Services.Models
{
	public class Guardian
	{
		public string PrimaryEmail { get; set; }
		public bool ShowContactInformation { get; set; }
	}
}
