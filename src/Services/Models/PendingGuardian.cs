namespace LanvaNix.Services.Models
{
	public class PendingGuardian
	{
		public string PrimaryEmail { get; set; }
	}
}
