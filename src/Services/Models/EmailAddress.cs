namespace LanvaNix.Services.Models
{
	public class EmailAddress
	{
		public bool? IsPrimary { get; set; }
		public string Address { get; set; }
		public int Destroy { get; set; }
	}
}
